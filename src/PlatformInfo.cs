/// <summary>
/// The device a player last played on, as the server keeps it.
/// </summary>
public class PlatformInfo
{
        public enum Platform
        {
                Android,
                IOS,
                Standalone
        }

        public Platform m_platform;
        public string m_deviceModel;
        public string m_operatingSystem;
        public bool m_notification;
        public Settings.Language m_language;
}
