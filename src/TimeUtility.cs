using System;

/// <summary>
/// Reference dates and the time windows and day boundaries of the shop and the arena. Times are
/// UTC.
/// </summary>
public static class TimeUtility
{
    /// <summary>
    /// The earliest date the data uses: the start of open windows, "never" for a last request.
    /// </summary>
    public static readonly DateTime StandardDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// A date no window reaches: the end of open windows.
    /// </summary>
    public static readonly DateTime FinalDateTime = new DateTime(3000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Begin is inclusive and end exclusive, as in GoodsField.IsAvailable.
    /// </summary>
    public static bool IsContain(DateTime time, DateTime begin, DateTime end)
    {
        return time >= begin && time < end;
    }

    /// <summary>
    /// The midnight that starts the day after time.
    /// </summary>
    public static DateTime FindNextDay(DateTime time)
    {
        return time.Date.AddDays(1);
    }

    /// <summary>
    /// The midnight that starts the next given weekday strictly after time: on that weekday
    /// itself it gives the one a week later.
    /// </summary>
    public static DateTime FindNextDayOfWeek(DateTime time, DayOfWeek day)
    {
        DateTime next = FindNextDay(time);
        while (next.DayOfWeek != day)
        {
            next = next.AddDays(1);
        }
        return next;
    }
}
