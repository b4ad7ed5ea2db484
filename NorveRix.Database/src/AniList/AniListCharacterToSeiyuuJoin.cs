namespace NorveRix.Database.AniList
{
    /// <summary>
    /// Storage model, an entry of the join entity between an AniList character and a seiyuu.
    /// </summary>
    public class AniListCharacterToSeiyuuJoin
    {
        /// <summary>
        /// Character side of the link. Its key is held in AniListCharacterId.
        /// </summary>
        public AniListCharacterStorageModel? AniListCharacter { get; set; }

        public int AniListCharacterId { get; set; }

        /// <summary>
        /// If this is null, the seiyuu is unknown.
        /// </summary>
        public AniListSeiyuuStorageModel? AniListSeiyuu { get; set; }

        public int AniListSeiyuuId { get; set; }
    }
}
