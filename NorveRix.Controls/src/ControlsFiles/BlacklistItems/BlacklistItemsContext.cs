/*
 * Shows files whose fingerprints are on the blacklist and keeps that list in step with events from
 * the blacklist manager. InitAsync hands the collection to the base shaping context and then loads
 * every current entry. Add or update events merge files by fingerprint, and removal events drop
 * them. Deletes queue each file with the import flow manager one at a time, update a progress
 * tooltip and keep the buttons off until the loop ends. DisposeAsync detaches the handlers that
 * the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.Blacklist;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using VaraniumSharp.Attributes;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.ControlsFiles.BlacklistItems;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(BlacklistItemsContext))]
public sealed partial class BlacklistItemsContext : FullShapingContextBase
{
    /// <summary>
    /// The handlers attached here stay attached until DisposeAsync runs. If a delete started by
    /// another instance is still running, the static flag puts this instance into the in-progress
    /// state with both buttons off.
    /// </summary>
    public BlacklistItemsContext(DispatcherQueueHelper dispatcherQueueHelper, IBlacklistManager blacklistManager, IFileCache fileCache, 
        IImportFlowManager importFlowManager)
        : base(dispatcherQueueHelper)
    {
        _blacklistManager = blacklistManager;
        _fileCache = fileCache;
        _importFlowManager = importFlowManager;
        _collection = [];
        _selectedItems = [];
        _blacklistManager.ModelsAddedOrUpdated += BlacklistManagerOnModelsAddedOrUpdated;
        _blacklistManager.EntriesRemoved += BlacklistManagerOnEntriesRemoved;
        DeleteTooltip = string.Empty;
        if (_anyDeleteInProgress)
        {
            DeleteInProgress = true;
            SetButtonState(false);
        }
    }

    public async Task DeleteAllFilesAsync()
    {
        // Only files whose root is online are deleted. Files with a null root or an offline root
        // stay in the list.
        var filesToDelete = _collection.Where(x => x.Root?.Status == RootStatus.Online).ToList();
        await HandleFileDeleteAsync(filesToDelete).ConfigureAwait(false);
    }

    public async Task DeleteSelectedFilesAsync()
    {
        // Takes a snapshot, so a selection change during the awaits does not alter the list being
        // processed.
        var filesToDelete = _selectedItems.ToList();
        await HandleFileDeleteAsync(filesToDelete).ConfigureAwait(false);
    }

    public void GridOnSelectionChanged(object sender, SelectionChangedEventArgs args)
    {
        if (sender is GridView grid)
        {
            // Cast throws if the grid holds an item that is not a DomainUserFileModel.
            _selectedItems = grid.SelectedItems.Cast<DomainUserFileModel>().ToList();
            SetButtonState();
        }
    }

    public override async Task InitAsync(GridView sortingGrid)
    {
        await InitAsync(_collection, sortingGrid, [typeof(DomainUserFileModel)], [typeof(DomainUserFileModel)], [typeof(DomainUserFileModel)])
            .ConfigureAwait(true);
        // ConfigureAwait(true) resumes on the captured context, so the collection is filled there.
        await LoadBlacklistedFilesAsync().ConfigureAwait(true);
    }

    public override async ValueTask DisposeAsync()
    {
        _blacklistManager.ModelsAddedOrUpdated -= BlacklistManagerOnModelsAddedOrUpdated;
        _blacklistManager.EntriesRemoved -= BlacklistManagerOnEntriesRemoved;
        await base.DisposeAsync().ConfigureAwait(true);
    }

    public async Task RemoveSelectedFilesFromBlacklistAsync()
    {
        // Only the fingerprints are passed on. The visible list changes only when the
        // EntriesRemoved handler runs.
        var itemsToRemove = _selectedItems.ToList().Select(x => x.Fingerprint).ToList();
        await _blacklistManager.RemoveItemsFromBlacklistAsync(itemsToRemove).ConfigureAwait(false);
    }

    private async Task AddBlacklistedFilesToCollectionAsync(List<DomainBlacklistModel> blacklistEntries)
    {
        var filesToAdd = blacklistEntries.Select(x => x.Fingerprint).ToList();
        // Files the cache does not return are not listed. For example, entries A and B with only A
        // cached add just A.
        var files = await _fileCache.GetFilesByFingerprintsAsync(filesToAdd).ConfigureAwait(true);
        foreach (var file in files)
        {
            // First throws if no entry matches. If several entries share a fingerprint, the reason
            // comes from the first of them.
            var by = blacklistEntries.First(x => x.Fingerprint == file.Fingerprint);
            file.BlacklistReason = by.Reason;
            // An updated model that is already listed replaces the earlier copy.
            foreach (var existing in _collection.Where(x => x.Fingerprint == file.Fingerprint).ToList())
                _collection.Remove(existing);
            _collection.Add(file);
        }
        SetBlacklistDetails();
        SetButtonState();
    }

    private void BlacklistManagerOnEntriesRemoved(object sender, List<string> e)
    {
        foreach (var fingerprint in e)
        {
            // ToList is needed because removing items while enumerating the same collection would
            // throw.
            var itemsToRemove = _collection.Where(x => x.Fingerprint == fingerprint).ToList();
            foreach (var item in itemsToRemove)
                _collection.Remove(item);
        }
        SetBlacklistDetails();
    }

    /// <summary>
    /// The event returns void, so the raiser cannot await this work or observe its exceptions.
    /// </summary>
    private async void BlacklistManagerOnModelsAddedOrUpdated(object sender, List<DomainBlacklistModel> blacklistArgs) =>
        await AddBlacklistedFilesToCollectionAsync(blacklistArgs);

    private async Task HandleFileDeleteAsync(List<DomainUserFileModel> filesToDelete)
    {
        DeleteTooltip = "Blacklist File Delete In Progress";
        DeleteInProgress = true;
        // The static flag is set as well, so contexts created during this delete start disabled.
        SetDeleteInProgress(true);
        SetButtonState(false);
        var index = 0;
        var totalFiles = filesToDelete.Count;
        foreach (var file in filesToDelete)
        {
            index++;
            // The index counts from 1. With 3 files, the tooltip reads "File 1 of 3" through "File
            // 3 of 3".
            DeleteTooltip = $"Blacklist File Delete In Progress.\r\nFile {index} of {totalFiles}";
            // A file leaves the list only when queuing succeeds. Otherwise it stays visible.
            if (await _importFlowManager.AddFileForProcessingAsync(file.FilePath, FileOperation.Delete).ConfigureAwait(true))
                _collection.Remove(file);
        }
        DeleteTooltip = string.Empty;
        DeleteInProgress = false;
        SetDeleteInProgress(false);
        SetButtonState();
    }

    private async Task LoadBlacklistedFilesAsync()
    {
        // Only the wrapped blacklist models are needed, not the display data around them.
        var blacklistEntries = (await _blacklistManager.GetAllBlacklistDisplayModelsAsync().ConfigureAwait(true))
            .Select(x => x.DomainBlacklistModel).ToList();
        await AddBlacklistedFilesToCollectionAsync(blacklistEntries).ConfigureAwait(true);
    }

    private void SetBlacklistDetails()
    {
        BlacklistedItems = _collection.Count;
        // Files without a KnownFile add 0. For example, sizes 100 and 250 plus one file with no
        // KnownFile give 350.
        BlacklistedSize = _collection.Sum(x => x.KnownFile?.Size ?? 0);
    }

    /// <summary>
    /// Forces both buttons to the same state regardless of counts, as the constructor and delete
    /// start need.
    /// </summary>
    private void SetButtonState(bool state)
    {
        DeleteAllEnabled = state;
        SelectedButtonsEnabled = state;
    }

    private void SetButtonState()
    {
        // For example, 5 listed items with none selected turn Delete All on and the selected-item
        // buttons off.
        DeleteAllEnabled = _collection.Count > 0;
        SelectedButtonsEnabled = _selectedItems.Count > 0;
    }

    private static void SetDeleteInProgress(bool newValue)
    {
        _anyDeleteInProgress = newValue;
    }
}
