/*
 * Join entity that links an AniDB anime to an AniDB character on top of the shared join base.
 */
using NorveRix.Database.ProviderBase;

namespace NorveRix.Database.Anidb
{
    public sealed class AnidbAnimeToCharacterJoin : AnimeToCharacterJoinBase
    {
        public AnidbAnimeToCharacterJoin()
        {
        }

        public AnidbAnimeStorageModel? AnidbAnime { get; set; }

        public AnidbCharacterStorageModel? AnidbCharacter { get; set; }
    }
}
