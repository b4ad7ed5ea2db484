using System.Globalization;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     The date formats shown to the user and used in folder names.
/// </summary>
public static class DateFormatExtensions
{
    public static string ToMimetoStandardDate(this DateTime date)
    {
        return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    public static string ToMimetoStandardDateTime(this DateTime date)
    {
        return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
