using System.Threading.Tasks;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Assistants;

/// <summary>
/// Entries are keyed by anime ID, so adding an ID that is already listed changes only its
/// weighting.
/// </summary>
public interface IQuickSelectAssistant
{
    /// <summary>
    /// Adds an anime to the QuickSelect list or updates its weighting if it already exists.
    /// </summary>
    /// <param name="animeId">The ID of the anime to add to the QuickSelect list.</param>
    Task AddAnimeToQuickSelectAsync(int animeId);
}
