namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kinds of anime a provider lists.
/// </summary>
public static class ProviderEpisodeType
{
    public static readonly List<string> ProviderTypeList = ["TV", "Movie", "Special", "OVA", "ONA", "Music"];

    /// <summary>
    ///     The letter AniDB puts in front of the episode number (see <see cref="AnidbEpisodeType.EpisodeCharacterToType" />)
    ///     for the episodes of a provider anime of the given type: a provider special is a special of its AniDB anime,
    ///     every other type holds regular episodes, which have no letter.
    /// </summary>
    public static string GetProviderEpisodeCharacterForTypeAsString(string providerType)
    {
        return providerType.Equals("Special", StringComparison.OrdinalIgnoreCase) ? "S" : string.Empty;
    }
}
