/*
 * Join entity that links an AniDB character to an AniDB seiyuu by id and navigation.
 */
namespace NorveRix.Database.Anidb
{
    public sealed class AnidbCharacterToSeiyuuJoin
    {
        public AnidbCharacterStorageModel? AnidbCharacter { get; set; }

        public int AnidbCharacterId { get; set; }

        public AnidbSeiyuuStorageModel? AnidbSeiyuu { get; set; }

        public int AnidbSeiyuuId { get; set; }
    }
}
