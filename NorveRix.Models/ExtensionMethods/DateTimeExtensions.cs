namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Week boundaries; a week runs from Monday 00:00:00 to Sunday 23:59:59.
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
}
