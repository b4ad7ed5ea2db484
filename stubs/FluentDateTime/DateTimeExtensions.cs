// Stand-in for FluentDateTime's DateTime extensions (FluentDateTime is not served here).
namespace FluentDateTime;

public static class DateTimeExtensions
{
    /// <summary>
    ///     The last tick of the date's day.
    /// </summary>
    public static DateTime EndOfDay(this DateTime date) => date.Date.AddDays(1).AddTicks(-1);

    /// <summary>
    ///     The same date and time with the hour replaced.
    /// </summary>
    public static DateTime SetHour(this DateTime date, int hour) =>
        new(date.Year, date.Month, date.Day, hour, date.Minute, date.Second, date.Millisecond, date.Kind);

    /// <summary>
    ///     The same date and time with the minute replaced.
    /// </summary>
    public static DateTime SetMinute(this DateTime date, int minute) =>
        new(date.Year, date.Month, date.Day, date.Hour, minute, date.Second, date.Millisecond, date.Kind);
}
