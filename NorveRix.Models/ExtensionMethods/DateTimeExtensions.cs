namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Week boundaries (a week runs from Monday 00:00:00 to Sunday 23:59:59) and seasons.
/// </summary>
public static class DateTimeExtensions
{
    public static DateTime GetEndOfWeek(this DateTime date)
    {
        return date.GetStartOfWeek().AddDays(7).AddSeconds(-1);
    }

    public static DateTime GetStartOfWeek(this DateTime date)
    {
        return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
    }

    /// <summary>
    ///     The season the date falls in, written as anime seasons are stored ("Spring 2024"): Winter from January,
    ///     Spring from April, Summer from July, Fall from October.
    /// </summary>
    public static string GetSeason(this DateTime date)
    {
        string[] seasons = ["Winter", "Spring", "Summer", "Fall"];
        return $"{seasons[(date.Month - 1) / 3]} {date.Year}";
    }
}
