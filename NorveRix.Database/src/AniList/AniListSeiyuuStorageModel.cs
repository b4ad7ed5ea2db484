/*
 * Stores a seiyuu under the AniList provider and links it to anime, characters and an optional
 * user favorite. The base class builds the read model. The GetReadmodelHelper override routes
 * through GetReadmodel so the favorite and Language are included.
 */
using System;
using System.Collections.Generic;
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.AniList;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.AniList;

public class AniListSeiyuuStorageModel : SeiyuuStorageBase, IProviderStorageModel<DomainSeiyuu>
{
    #region Constructor
    public AniListSeiyuuStorageModel() : base(DataProviders.AniList)
    {
    }

    public AniListSeiyuuStorageModel(DomainShortSeiyuuInformation shortSeiyuu, DateTime lastUpdate) : base(shortSeiyuu,
        lastUpdate, DataProviders.AniList)
    {
    }

    public AniListSeiyuuStorageModel(DomainSeiyuu seiyuu) : base(seiyuu, DataProviders.AniList)
    {
    }
    #endregion

    public ICollection<AniListAnimeToSeiyuuJoin> AniListAnimeJoins { get; set; }
    public ICollection<AniListCharacterToSeiyuuJoin> CharacterJoins { get; set; }

    /// <summary>
    ///     User favorite for the current seiyuu
    /// </summary>
    public UserAniListSeiyuuFavoriteStorageModel? Favorite { get; set; }

    #region ReadModels
    public DomainSeiyuu GetReadmodel()
    {
        // Language is inherited from the base class and goes in with the favorite.
        return GetReadmodel(Favorite, Language);
    }

    /// <summary>
    /// A base-class call to this helper gets the AniList read model with the favorite attached, not
    /// a version without it.
    /// </summary>
    protected override DomainSeiyuu GetReadmodelHelper()
    {
        return GetReadmodel();
    }
    #endregion
}
