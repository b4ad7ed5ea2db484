using System.Text;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Turns text into bytes and back, and bytes into hexadecimal text.
/// </summary>
public static class EncodingExtensions
{
    /// <summary>
    ///     The text as UTF-8 bytes.
    /// </summary>
    public static byte[] GetBytes(this string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    /// <summary>
    ///     The UTF-8 bytes as text.
    /// </summary>
    public static string GetString(this byte[] bytes)
    {
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    ///     The bytes as lower-case hexadecimal text, two digits per byte.
    /// </summary>
    public static string ToHex(this IEnumerable<byte> bytes)
    {
        return Convert.ToHexStringLower(bytes.ToArray());
    }
}
