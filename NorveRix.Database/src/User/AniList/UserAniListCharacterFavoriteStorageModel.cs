/*
 * Records whether the user favors an AniList character, with the linked character record.
 */
using NorveRix.Database.AniList;
using NorveRix.Database.UserBase;

namespace NorveRix.Database.User.AniList;

public class UserAniListCharacterFavoriteStorageModel : UserFavoriteBase
{
    public AniListCharacterStorageModel? AniListCharacter { get; set; }
}
