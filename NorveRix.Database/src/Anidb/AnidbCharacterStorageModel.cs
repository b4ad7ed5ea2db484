/*
 * Storage entity for an AniDB character. The character base builds it from short information, a
 * seiyuu role or a full domain character, and it links anime, seiyuu and the user's favorite.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.Anidb;
using NorveRix.Models.Anidb;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.Anidb
{
    public sealed class AnidbCharacterStorageModel : CharacterStorageBase, IProviderStorageModel<DomainCharacter>
    {
        public AnidbCharacterStorageModel() : base(DataProviders.Anidb) { }

        public AnidbCharacterStorageModel(DomainShortCharacterInformation shortCharacter, DateTime lastUpdate) : base(shortCharacter, lastUpdate, DataProviders.Anidb) { }

        public AnidbCharacterStorageModel(DomainSeiyuuRole role, DateTime lastUpdate) : base(role, lastUpdate, DataProviders.Anidb) { }

        public AnidbCharacterStorageModel(DomainCharacter character) : base(character, DataProviders.Anidb) { }

        public ICollection<AnidbAnimeToCharacterJoin>? AnidbAnimeJoins { get; set; }

        public UserAnidbCharacterFavoriteStorageModel? Favorite { get; set; }

        public ICollection<AnidbCharacterToSeiyuuJoin>? SeiyuuJoins { get; set; }

        /// <summary>
        /// Passes the favorite and the anime joins, cast to the base join type, to the base
        /// read-model builder; a null join collection is passed on as null.
        /// </summary>
        public DomainCharacter GetReadmodel() => GetReadmodel(Favorite, AnidbAnimeJoins?.Cast<AnimeToCharacterJoinBase>());
    }
}
