using System.Globalization;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     ISO 8601 weeks, which run from Monday to Sunday, and the week keys of the watch history ("2024_03").
/// </summary>
public static class WeekExtensions
{
    public static (int Year, int Week) GetYearAndWeek(this DateTime date)
    {
        return (ISOWeek.GetYear(date), ISOWeek.GetWeekOfYear(date));
    }

    public static DateTime GetWednesdayOfWeek(this int year, int week)
    {
        return ISOWeek.ToDateTime(year, week, DayOfWeek.Wednesday);
    }

    /// <summary>
    ///     The year and week of a week key.
    /// </summary>
    public static (int Year, int Week) SplitHistoryKey(this string weekKey)
    {
        var parts = weekKey.Split('_');
        return (int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
    }
}
