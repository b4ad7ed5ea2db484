/*
 * Records whether the user favors an AniList seiyuu, with the linked seiyuu record.
 */
using NorveRix.Database.AniList;
using NorveRix.Database.UserBase;

namespace NorveRix.Database.User.AniList;

public class UserAniListSeiyuuFavoriteStorageModel : UserFavoriteBase
{
    public AniListSeiyuuStorageModel? AniListSeiyuu { get; set; }
}
