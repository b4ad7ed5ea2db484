/*
 * Wraps the blacklist repository from the repository manager to look up, list, import and remove
 * blacklist entries keyed by fingerprint. It raises events after successful imports and removals
 * so listeners can refresh. Each method asks RetrieveBlacklistRepository for the repository again
 * instead of keeping it. Removing by model reduces the models to their fingerprints and hands them
 * to the fingerprint overload, so both removal paths raise EntriesRemoved the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Repository.Interfaces;
using NorveRix.Models.Blacklist;
using NorveRix.Models.DisplayModels;
using JetBrains.Annotations;
using VaraniumSharp.Attributes;
using NorveRix.Management.Interfaces.Managers;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.Blacklist;

/// <inheritdoc />
[UsedImplicitly]
[AutomaticContainerRegistration(typeof(IBlacklistManager), ServiceReuse.Singleton)]
public class BlacklistManager : IBlacklistManager
{
	private readonly IRepositoryManager _repositoryManager;

	public BlacklistManager(IRepositoryManager repositoryManager)
	{
		_repositoryManager = repositoryManager;
	}
    
	/// <inheritdoc />
    public event EventHandler<List<string>>? EntriesRemoved;

	/// <inheritdoc />
    public event EventHandler<List<DomainBlacklistModel>>? ModelsAddedOrUpdated;

	/// <inheritdoc />
    public async Task<List<string>> CheckIfFingerprintsAreBlacklistedAsync(List<string> fingerprintsToCheck)
    {
	    var blacklistedModels = await _repositoryManager.RetrieveBlacklistRepository().GetEntriesByFingerprintAsync(fingerprintsToCheck).ConfigureAwait(false);
	    // Only fingerprints the repository returned entries for come back, so checking three
	    // fingerprints where one is blacklisted yields a one-element list.
	    return blacklistedModels.Select(x => x.Fingerprint).ToList();
    }

    /// <inheritdoc />
    public async Task<List<BlacklistDisplayModel>> GetAllBlacklistDisplayModelsAsync()
    {
	    var repo = _repositoryManager.RetrieveBlacklistRepository();
	    // All entries are loaded in two steps, first every id and then one batch fetch by those
	    // ids, before each entry is wrapped in a display model.
	    var allIds = await repo.GetAllIdsAsync().ConfigureAwait(false);

	    var allBlacklists = await repo.GetBatchAsync(allIds).ConfigureAwait(false);
	    return allBlacklists.Select(x => new BlacklistDisplayModel(x)).ToList();
    }

    /// <inheritdoc />
    public async Task<List<string>> GetAllBlacklistFingerprintsAsync()
    {
	    return await _repositoryManager.RetrieveBlacklistRepository().GetAllBlacklistedFingerprintsAsync().ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<bool> ImportBlacklistItemsAsync(List<DomainBlacklistModel> modelsToImport)
    {
	    var repo = _repositoryManager.RetrieveBlacklistRepository();
	    
	    var importResult = await repo.BatchAddOrUpdateAsync(modelsToImport).ConfigureAwait(false);

	    // The entries are read back only when the write succeeded and at least one handler is
	    // subscribed, so handlers get the entries as stored rather than the models passed in.
	    if (importResult && ModelsAddedOrUpdated != null)
	    {
		    var fingerprints = modelsToImport.Select(x => x.Fingerprint).ToList();
		    var loadedModels = await repo.GetEntriesByFingerprintAsync(fingerprints).ConfigureAwait(false);
		    ModelsAddedOrUpdated.Invoke(this, loadedModels);
	    }
	    
	    return importResult;
    }

    /// <inheritdoc />
    public async Task<bool> RemoveItemsFromBlacklistAsync(List<DomainBlacklistModel> modelsToRemove)
    {
	    var fingerprintsToRemove = modelsToRemove.Select(x => x.Fingerprint).ToList();
	    return await RemoveItemsFromBlacklistAsync(fingerprintsToRemove).ConfigureAwait(false);
    }

    /// <inheritdoc />
	public async Task<bool> RemoveItemsFromBlacklistAsync(List<string> fingerprintsToRemove)
	{
		var result = await _repositoryManager.RetrieveBlacklistRepository().DeleteBlacklistEntriesByFingerprintsAsync(fingerprintsToRemove).ConfigureAwait(false);

		// Handlers receive the fingerprint list that was requested, not a list of the entries
		// actually deleted.
		if (result && EntriesRemoved != null)
			EntriesRemoved(this, fingerprintsToRemove);
		
		return result;
	}
}
