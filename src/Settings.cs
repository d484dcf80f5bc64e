/// <summary>
/// Connection settings. The address and ports are replaced at start-up by the game-server
/// redirect (Sprite_Init.InitializeDatabase).
/// </summary>
public static class Settings
{
        public enum Language
        {
                enUS
        }

        public static ServerType ServerType = ServerType.ST_VIRTUAL;

        public static string IP = "127.0.0.1";
        public static int PORT = 8000;
        public static int PORT2 = 8001;
}
