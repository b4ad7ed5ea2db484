using System.Text.RegularExpressions;

namespace NorveRix.Models.Helpers;

/// <summary>
///     Regular expressions used on file paths.
/// </summary>
public static partial class RegexHelper
{
    /// <summary>
    ///     Matches the path of a subtitle file by its extension.
    /// </summary>
    [GeneratedRegex(@"\.(ass|idx|srt|ssa|sub|sup|vtt)$", RegexOptions.IgnoreCase)]
    public static partial Regex SubtitleRegex();
}
