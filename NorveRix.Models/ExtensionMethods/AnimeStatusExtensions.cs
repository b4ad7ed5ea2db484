namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Reads the airing status of an anime.
/// </summary>
public static class AnimeStatusExtensions
{
    /// <summary>
    ///     Whether the status says the anime is still airing (AniList's "RELEASING").
    /// </summary>
    public static bool IsOngoing(this string status)
    {
        return status.Equals("RELEASING", StringComparison.OrdinalIgnoreCase);
    }
}
