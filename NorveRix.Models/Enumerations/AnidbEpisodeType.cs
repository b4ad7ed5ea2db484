namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kinds of AniDB episodes.
/// </summary>
public static class AnidbEpisodeType
{
    /// <summary>
    ///     Episode type by the letter AniDB puts in front of the episode number; regular
    ///     episodes have none.
    /// </summary>
    public static readonly Dictionary<string, string> EpisodeCharacterToType = new()
    {
        [string.Empty] = "Normal",
        ["S"] = "Special",
        ["C"] = "Credit",
        ["T"] = "Trailer",
        ["P"] = "Parody",
        ["O"] = "Other"
    };
}
