using NorveRix.Management.Managers.Indexing.Base;
using NorveRix.Models.Anime;

namespace NorveRix.Management.ExtensionMethods;

/// <summary>
///     Provides extensions for the <see cref="DomainAnime" /> type
/// </summary>
public static class DomainAnimeExtensions
{
    /// <summary>
    ///     Converts this <see cref="DomainAnime" /> instance to a <see cref="IndexItem" />
    /// </summary>
    /// <param name="anime">Specifies the anime instance</param>
    /// <returns><see cref="IndexItem" /></returns>
    public static IndexItem ConvertToIndexItem(this DomainAnime anime)
    {
        // Only id, main title, all alternative titles and genres are carried over into the search
        // index item; other anime fields are not indexed.
        return new IndexItem
        {
            Id = anime.Id,
            Title = anime.Title,
            AlternativeTitles = anime.OtherTitles.GetAllTitles(),
            Genres = anime.Genres
        };
    }
}
