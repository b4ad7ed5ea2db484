/*
 * Stores a MyAnimeList anime record. Every constructor passes DataProviders.Mal to
 * AnimeStorageBase, so Update accepts only readmodels whose Provider is Mal. The record also holds
 * collections of related AniList and Anidb anime records.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.AniList;
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.MyAnimeList;

public class MalAnimeStorageModel : AnimeStorageBase, IAnimeStorageModel<DomainAnime>, IProviderStorageModel<DomainAnime>
{
    public MalAnimeStorageModel() : base(provider: DataProviders.Mal) { }

    public MalAnimeStorageModel(DomainAnime anime) : base(anime, provider: DataProviders.Mal) { }

    /// <summary>
    /// Placeholder constructors leave Json empty, so GetReadmodel returns a stub for these records.
    /// </summary>
    public MalAnimeStorageModel(DomainOgraphyEntry anime, DateTime lastUpdate) : base(anime, lastUpdate, DataProviders.Mal) { }

    public MalAnimeStorageModel(DomainSeiyuuRole role, DateTime lastUpdate) : base(role, lastUpdate, DataProviders.Mal) { }

    public ICollection<AniListAnimeStorageModel>? AniListAnime { get; set; }

    public ICollection<AnidbAnimeStorageModel>? AnidbAnime { get; set; }
}
