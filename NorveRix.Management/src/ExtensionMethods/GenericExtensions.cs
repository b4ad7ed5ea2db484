namespace NorveRix.Management.ExtensionMethods;

/// <summary>
///     Provides generic extensions
/// </summary>
public static class GenericExtensions
{
    /// <summary>
    ///     Converts this <see cref="ValueTuple" /> to a week key
    /// </summary>
    /// <param name="data">Specifies the data containing week information</param>
    /// <returns><see cref="string" /></returns>
    public static string ToWeekKey(this (int year, int week) data)
    {
        // The week is zero-padded to two digits, so (2024, 3) gives "2024_03". This keeps keys of
        // the same year sorting in week order.
        return $"{data.year}_{data.week:00}";
    }
}
