namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Measures how closely two texts match.
/// </summary>
public static class StringMatchingExtensions
{
    /// <summary>
    ///     How alike the texts are in percent: 100 less the share of the longer text that has to be edited
    ///     (Levenshtein distance) to turn one into the other.
    /// </summary>
    public static int EstimateStringMatchAccuracy(this string text, string other)
    {
        var longest = Math.Max(text.Length, other.Length);
        if (longest == 0)
        {
            return 100;
        }

        var previous = Enumerable.Range(0, other.Length + 1).ToArray();
        var current = new int[other.Length + 1];
        for (var i = 1; i <= text.Length; i++)
        {
            current[0] = i;
            for (var j = 1; j <= other.Length; j++)
            {
                var substitution = previous[j - 1] + (text[i - 1] == other[j - 1] ? 0 : 1);
                current[j] = Math.Min(Math.Min(previous[j] + 1, current[j - 1] + 1), substitution);
            }

            (previous, current) = (current, previous);
        }

        return 100 - (previous[other.Length] * 100 / longest);
    }

    /// <summary>
    ///     The length of the longest run of characters the texts share.
    /// </summary>
    public static int LongestCommonSubstring(this string text, string other)
    {
        var longest = 0;
        var previous = new int[other.Length + 1];
        var current = new int[other.Length + 1];
        for (var i = 1; i <= text.Length; i++)
        {
            for (var j = 1; j <= other.Length; j++)
            {
                current[j] = text[i - 1] == other[j - 1] ? previous[j - 1] + 1 : 0;
                longest = Math.Max(longest, current[j]);
            }

            (previous, current) = (current, previous);
        }

        return longest;
    }
}
