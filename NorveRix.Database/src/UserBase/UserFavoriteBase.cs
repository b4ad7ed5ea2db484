/*
 * Base row saying whether a user favors the item with the given provider Id.
 */
namespace NorveRix.Database.UserBase;

public class UserFavoriteBase
{
    public int Id { get; set; }

    public bool IsFavorite { get; set; }

    public int ProviderId { get; set; }
}
