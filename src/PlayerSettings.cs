using System;

/// <summary>
/// The player's choices kept on this device, such as hiding the announcements for a day.
/// </summary>
public class PlayerSettings
{
        public bool m_dontShowFlash = false;
        public DateTime m_nextTimeToShow = DateTime.MinValue;

        public static PlayerSettings Load()
        {
                PlayerSettings settings = IOExtensions.LoadJsonData<PlayerSettings>(MainGameRoot.GetPlayerSettingsPath());
                return settings != null ? settings : new PlayerSettings();
        }

        /// <summary>
        /// Called after a change: the settings are saved at once.
        /// </summary>
        public void Invalidate()
        {
                IOExtensions.SaveJsonData(MainGameRoot.GetPlayerSettingsPath(), this);
        }
}
