/*
 * Favorite marking shared by the character and seiyuu repositories: it lists favorite ids and sets
 * or clears the flag on an entity id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorveRix.Repository.Interfaces;

public interface IFavoriteRepository
{
    Task<List<int>> GetAllFavoritesAsync();
    Task<bool> MarkAsFavoriteAsync(int entityId, bool isFavorite);
}
