using NorveRix.Models.Anidb;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Extensions for <see cref="AnidbTitleCollection" />.
/// </summary>
public static class AnidbTitleCollectionExtensions
{
    /// <summary>
    ///     The title AniDB marks as main, else the first title, else an empty string.
    /// </summary>
    public static string GetMainTitle(this AnidbTitleCollection titleCollection)
    {
        return (titleCollection.Titles.Find(x => x.Type.Equals("main", StringComparison.OrdinalIgnoreCase))
                ?? titleCollection.Titles.FirstOrDefault())?.Title
               ?? string.Empty;
    }
}
