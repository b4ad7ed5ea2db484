/*
 * Join entity that links an AniList anime to an AniList character, adding navigation properties to
 * the shared anime-to-character join base.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.ProviderBase;

namespace NorveRix.Database.AniList
{
    public sealed class AniListAnimeToCharacterJoin : AnimeToCharacterJoinBase
    {
        public AniListAnimeToCharacterJoin()
        {
        }

        public AniListAnimeStorageModel? AniListAnime { get; set; }

        public AniListCharacterStorageModel? AniListCharacter { get; set; }
    }
}
