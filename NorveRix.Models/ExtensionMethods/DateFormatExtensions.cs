using System.Globalization;
using NorveRix.Models.Enumerations;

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

    /// <summary>
    ///     A missing date reads as unknown.
    /// </summary>
    public static string ToMimetoStandardDate(this DateTime? date)
    {
        return date?.ToMimetoStandardDate() ?? StaticStrings.Unknown;
    }

    public static string ToMimetoStandardDateTime(this DateTime date)
    {
        return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
}
