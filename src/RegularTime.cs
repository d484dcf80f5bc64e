using System;
using System.Collections.Generic;

/// <summary>
/// A repeating schedule: the listed weekdays (every day when the list is empty), from m_beginHour
/// up to but not including m_endHour (UTC).
/// </summary>
public class RegularTime
{
    public List<DayOfWeek> m_dayList = new List<DayOfWeek>();
    public int m_beginHour = 0;
    public int m_endHour = 24;

    public bool IsAvailable(DateTime time)
    {
        if (m_dayList.Count > 0 && !m_dayList.Contains(time.DayOfWeek))
            return false;

        return time.Hour >= m_beginHour && time.Hour < m_endHour;
    }
}
