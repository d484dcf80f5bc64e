using System;

/// <summary>
/// One event or announcement, shown while the current time is inside its window.
/// </summary>
public class ActivityField
{
        public enum ActivityType
        {
                // An announcement shown at start-up.
                Flash
        }

        public ActivityType m_type;
        // Also the name of its picture in the "Advert" folder.
        public string m_activityName;
        public string m_title;
        public string m_description;
        public DateTime m_beginTime;
        public DateTime m_endTime;
}
