/*
 * Records whether the user favors an Anidb seiyuu, with the linked seiyuu record.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.UserBase;

namespace NorveRix.Database.User.Anidb;

public sealed class UserAnidbSeiyuuFavoriteStorageModel : UserFavoriteBase
{
    public AnidbSeiyuuStorageModel? AnidbSeiyuu { get; set; }
}
