namespace NorveRix.Database.AniList
{
    /// <summary>
    /// Storage model, an entry of the join entity between an AniList anime and a seiyuu.
    /// </summary>
    public class AniListAnimeToSeiyuuJoin
    {
        public AniListAnimeStorageModel? AniListAnime { get; set; }

        /// <summary>
        /// Key of the linked anime, paired with AniListSeiyuuId in each entry.
        /// </summary>
        public int AniListAnimeId { get; set; }

        public int AniListSeiyuuId { get; set; }

        public AniListSeiyuuStorageModel? AniListSeiyuu { get; set; }
    }
}
