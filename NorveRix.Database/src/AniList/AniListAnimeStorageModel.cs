/*
 * Stores an anime record under the AniList provider. It can be built empty, from a full anime,
 * from an ography entry or from a seiyuu role. It links to characters, seiyuu and episodes through
 * join collections, and can point to a matching MyAnimeList record.
 */
using System;
using System.Collections.Generic;
using NorveRix.Database.Interfaces;
using NorveRix.Database.MyAnimeList;
using NorveRix.Database.ProviderBase;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.AniList;

public sealed class AniListAnimeStorageModel : AnimeStorageBase,
    IProviderStorageModel<DomainAnime>, IAnimeStorageModel<DomainAnime>
{
    #region Constructor
    /// <summary>
    /// Every constructor passes DataProviders.AniList to the base, so the provider tag is set
    /// whichever source builds the record.
    /// </summary>
    public AniListAnimeStorageModel() : base(DataProviders.AniList)
    {
    }

    public AniListAnimeStorageModel(DomainAnime anime) : base(anime, DataProviders.AniList)
    {
    }

    public AniListAnimeStorageModel(DomainOgraphyEntry anime, DateTime lastUpdate) : base(anime, lastUpdate,
        DataProviders.AniList)
    {
    }

    public AniListAnimeStorageModel(DomainSeiyuuRole role, DateTime lastUpdate) : base(role, lastUpdate,
        DataProviders.AniList)
    {
    }
    #endregion

    /// <summary>
    /// Nullable, so an AniList anime with no known MyAnimeList counterpart can be stored without an
    /// id.
    /// </summary>
    public int? MalId { get; set; }

    /// <summary>
    ///     Reference to the myanimelist entry
    /// </summary>
    public MalAnimeStorageModel? MalAnime { get; set; }

    public ICollection<AniListAnimeToCharacterJoin> CharacterJoins { get; set; }
    public ICollection<AniListAnimeToSeiyuuJoin> SeiyuuJoins { get; set; }
    public ICollection<EpisodeToAnimeBridge> EpisodeBridge { get; set; }
}
