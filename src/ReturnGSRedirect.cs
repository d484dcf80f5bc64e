namespace Hilbert
{
        /// <summary>
        /// The server's answer to a game-server redirect: where the game server is.
        /// </summary>
        public class ReturnGSRedirect
        {
                public IPPort ipport;
        }
}
