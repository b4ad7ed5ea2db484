namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kinds of AniDB episodes.
/// </summary>
public static class AnidbEpisodeType
{
    /// <summary>
    ///     Episode type by the number AniDB's API gives it (1 regular, 2 special, 3 credit, 4 trailer, 5 parody,
    ///     6 other), as watch entries store it.
    /// </summary>
    public static readonly Dictionary<int, string> AniDbApiEpisodeTypeToMimetoAnidbType = new()
    {
        [1] = "Normal",
        [2] = "Special",
        [3] = "Credit",
        [4] = "Trailer",
        [5] = "Parody",
        [6] = "Other"
    };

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

    /// <summary>
    ///     The AniDB episode types a mapping can be set to.
    /// </summary>
    public static readonly List<string> AnidbTypeList = [.. EpisodeCharacterToType.Values];
}
