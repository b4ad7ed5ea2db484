/*
 * Join entity that links an AniDB anime to an AniDB seiyuu by id and navigation.
 */
namespace NorveRix.Database.Anidb
{
    public sealed class AnidbAnimeToSeiyuuJoin
    {
        public AnidbAnimeStorageModel? AnidbAnime { get; set; }

        public int AnidbAnimeId { get; set; }

        public AnidbSeiyuuStorageModel? AnidbSeiyuu { get; set; }

        public int AnidbSeiyuuId { get; set; }
    }
}
