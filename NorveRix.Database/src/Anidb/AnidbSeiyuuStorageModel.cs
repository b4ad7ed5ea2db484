/*
 * Storage entity for an AniDB seiyuu, built through the seiyuu base, with joins to anime and
 * characters and the user's favorite.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.Anidb;
using NorveRix.Models.Anidb;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.Anidb
{
    public sealed class AnidbSeiyuuStorageModel : SeiyuuStorageBase, IProviderStorageModel<DomainSeiyuu>
    {
        public AnidbSeiyuuStorageModel() : base(DataProviders.Anidb) { }

        public AnidbSeiyuuStorageModel(DomainShortSeiyuuInformation shortSeiyuu, DateTime lastUpdate) : base(shortSeiyuu, lastUpdate, DataProviders.Anidb) { }

        public AnidbSeiyuuStorageModel(DomainSeiyuu seiyuu) : base(seiyuu, DataProviders.Anidb) { }

        public ICollection<AnidbAnimeToSeiyuuJoin>? AnidbAnimeJoins { get; set; }

        public ICollection<AnidbCharacterToSeiyuuJoin>? CharacterJoins { get; set; }

        public UserAnidbSeiyuuFavoriteStorageModel? Favorite { get; set; }

        /// <summary>
        /// Hides the base GetReadmodel and passes the favorite and the fixed language "Japanese" to
        /// the base builder.
        /// </summary>
        public new DomainSeiyuu GetReadmodel() => GetReadmodel(Favorite, "Japanese");

        /// <summary>
        /// Routes the base helper hook to this class's read model, so base code that calls the
        /// helper gets the favorite-aware result.
        /// </summary>
        protected override DomainSeiyuu GetReadmodelHelper() => GetReadmodel();
    }
}
