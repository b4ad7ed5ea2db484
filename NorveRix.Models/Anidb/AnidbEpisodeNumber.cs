using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Anidb;

/// <summary>
///     An AniDB episode number split into its number and its episode type.
/// </summary>
public sealed class AnidbEpisodeNumber
{
    /// <summary>
    ///     Splits an episode number as AniDB writes it ("12", "S1", "C3", ...).
    /// </summary>
    public AnidbEpisodeNumber(string anidbEpisodeNumber)
    {
        var prefix = new string(anidbEpisodeNumber.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
        EpisodeType = AnidbEpisodeType.EpisodeCharacterToType.GetValueOrDefault(prefix, AnidbEpisodeType.EpisodeCharacterToType["O"]);
        _ = int.TryParse(anidbEpisodeNumber.AsSpan(prefix.Length), out var episodeNumber);
        EpisodeNumber = episodeNumber;
    }

    public int EpisodeNumber { get; }

    public string EpisodeType { get; }
}
