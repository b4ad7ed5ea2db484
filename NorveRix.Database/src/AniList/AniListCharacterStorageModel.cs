/*
 * Stores a character under the AniList provider. It can be built empty, from short character info,
 * from a seiyuu role or from a full character. It links to anime, seiyuu and an optional user
 * favorite. Its read model comes from the base class, fed with the favorite and the anime joins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.AniList;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.AniList;

public sealed class AniListCharacterStorageModel : CharacterStorageBase, IProviderStorageModel<DomainCharacter>
{
    #region Constructor
    public AniListCharacterStorageModel() : base(DataProviders.AniList)
    {
    }

    public AniListCharacterStorageModel(DomainShortCharacterInformation shortCharacter, DateTime lastUpdate)
        : base(shortCharacter, lastUpdate, DataProviders.AniList)
    {
    }

    public AniListCharacterStorageModel(DomainSeiyuuRole role, DateTime lastUpdate) : base(role, lastUpdate,
        DataProviders.AniList)
    {
    }

    public AniListCharacterStorageModel(DomainCharacter character) : base(character, DataProviders.AniList)
    {
    }
    #endregion

    public ICollection<AniListAnimeToCharacterJoin> AniListAnimeJoins { get; set; }

    /// <summary>
    ///     User favorite of the current character
    /// </summary>
    public UserAniListCharacterFavoriteStorageModel? Favorite { get; set; }

    public ICollection<AniListCharacterToSeiyuuJoin> SeiyuuJoins { get; set; }

    #region ReadModels
    /// <summary>
    /// Hides rather than overrides the base GetReadmodel, so only calls through a variable of this
    /// class land here. The anime joins are cast to the base join type, and a null collection is
    /// passed on as null.
    /// </summary>
    public new DomainCharacter GetReadmodel()
    {
        return GetReadmodel(Favorite, AniListAnimeJoins?.Cast<AnimeToCharacterJoinBase>());
    }
    #endregion
}
