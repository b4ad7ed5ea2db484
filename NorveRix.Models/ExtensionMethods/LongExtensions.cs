using System.Globalization;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Sizes in bytes as the user reads them.
/// </summary>
public static class LongExtensions
{
    private static readonly string[] SizeUnits = ["bytes", "KB", "MB", "GB", "TB", "PB"];

    /// <summary>
    ///     The size in the largest unit it reaches, to two decimals: 1536 gives "1.5 KB", 512 gives "512 bytes".
    /// </summary>
    public static string ConvertBytesToReadableSize(this long bytes)
    {
        var size = (double)bytes;
        var unit = 0;
        while (Math.Abs(size) >= 1024 && unit < SizeUnits.Length - 1)
        {
            size /= 1024;
            unit++;
        }

        return $"{size.ToString("0.##", CultureInfo.InvariantCulture)} {SizeUnits[unit]}";
    }
}
