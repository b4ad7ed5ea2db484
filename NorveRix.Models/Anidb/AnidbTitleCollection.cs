/*
 * Groups every AniDB title of one anime under the anime's id, with a single deletion mark and
 * update time for the whole set.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Anidb;

/// <summary>
///     All titles of one AniDB anime.
/// </summary>
public sealed class AnidbTitleCollection : IProviderEntity
{
    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    /// Fixed to AniDB; only AniDB entries use this type.
    /// </summary>
    public DataProviders Provider => DataProviders.Anidb;

    public List<AnidbTitle> Titles { get; set; } = [];
}
