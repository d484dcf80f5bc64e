using System;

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

        // The arena's weekly season starts at 00:00 UTC on this day. Fights close SEASON_BUFFER_TIME
        // before it and open SEASON_BUFFER_TIME after it, while the results are counted; within
        // SEASON_WARNING_TIME of it a fight starts with a warning.
        public static DayOfWeek SEASON_REFRESH_DAY = DayOfWeek.Monday;
        public static TimeSpan SEASON_BUFFER_TIME = TimeSpan.FromHours(1);
        public static TimeSpan SEASON_WARNING_TIME = TimeSpan.FromHours(2);
        // How long the arena's defence record and ranking are kept before they are asked again.
        public static TimeSpan DEFENSE_RECORD_COOLDOWN = TimeSpan.FromMinutes(1);
        public static TimeSpan RANKING_COOLDOWN = TimeSpan.FromMinutes(5);
}
