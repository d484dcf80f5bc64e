namespace Hilbert
{
        /// <summary>
        /// A server address.
        /// </summary>
        public class IPPort
        {
                public string ip;
                public int port;
        }
}
