/*
 * Records whether the user favors an Anidb character, with the linked character record.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.UserBase;

namespace NorveRix.Database.User.Anidb;

public sealed class UserAnidbCharacterFavoriteStorageModel : UserFavoriteBase
{
    public AnidbCharacterStorageModel? AnidbCharacter { get; set; }
}
