/*
 * Declares management of a blacklist keyed by fingerprint strings. It checks which fingerprints
 * from a list are present and lists entries as display models or fingerprints. It imports and
 * removes items, and raises events for removed fingerprints and for added or updated models.
 */
using NorveRix.Models.Blacklist;
using NorveRix.Models.DisplayModels;

namespace NorveRix.Management.Interfaces.Managers;

public interface IBlacklistManager
{
    event EventHandler<List<string>>? EntriesRemoved;
    event EventHandler<List<DomainBlacklistModel>>? ModelsAddedOrUpdated;

    Task<List<string>> CheckIfFingerprintsAreBlacklistedAsync(List<string> fingerprintsToCheck);
    Task<List<BlacklistDisplayModel>> GetAllBlacklistDisplayModelsAsync();
    Task<List<string>> GetAllBlacklistFingerprintsAsync();
    Task<bool> ImportBlacklistItemsAsync(List<DomainBlacklistModel> modelsToImport);
    Task<bool> RemoveItemsFromBlacklistAsync(List<DomainBlacklistModel> modelsToRemove);
    Task<bool> RemoveItemsFromBlacklistAsync(List<string> fingerprintsToRemove);
}
