/*
 * Backs a WinUI view of the blacklist by loading every entry from the blacklist manager into an
 * observable collection and keeping that collection in step through the manager's add/update and
 * remove events. It also runs removal, import and export for the view's buttons. Import and export
 * take either a pipe-separated text file or a JSON file, chosen by the path's extension. A
 * one-slot semaphore keeps the event handlers, the initial load, export and disposal from touching
 * the collection at once. Removal, import, export and the add/update handler turn the buttons off
 * and the processing icon on while they run, then reverse both.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Controls.Shared;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using NorveRix.Models;
using NorveRix.Models.Blacklist;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;
using CommunityToolkit.WinUI;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.Attributes;
using VaraniumSharp.Interfaces.Wrappers;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using VaraniumSharp.WinUI.Interfaces.Pickers;
using Windows.Storage;

namespace NorveRix.Controls.ControlsFiles.Blacklist;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(BlacklistManagerContext))]
public sealed class BlacklistManagerContext : FullShapingContextBase
{
    private readonly IBlacklistManager _blacklistManager;
    /// <summary>
    /// Initial count 1, so only one holder at a time may read or change _collection.
    /// </summary>
    private readonly SemaphoreSlim _collectionSemaphore = new(1);
    private readonly ObservableCollection<BlacklistDisplayModel> _collection;
    private readonly IDialogs _dialogs;
    private readonly IFeedbackManager _feedbackManager;
    private readonly IFileWrapper _fileWrapper;
    private readonly IPerformanceManager _performanceManager;
    private readonly IPickerWrapper _pickerWrapper;
    private readonly XamlRootHelper _xamlRootHelper;
    /// <summary>
    /// Kept apart from _collection.Count: set once from the loaded list, then moved up or down by
    /// one per entry in the event handlers.
    /// </summary>
    private int _blacklistEntries;
    private bool _exportEnabled;
    private bool _importEnabled;
    private bool _removeFromBlacklistEnabled;
    /// <summary>
    /// Snapshot of the grid's selection, replaced wholesale on every selection change; starts empty
    /// so deletion with nothing selected does nothing.
    /// </summary>
    private List<BlacklistDisplayModel> _selectedItems;
    private bool _showProcessingIcon;

    public BlacklistManagerContext(DispatcherQueueHelper dispatcherQueueHelper,
        IPickerWrapper pickerWrapper,
        IFileWrapper fileWrapper,
        IPerformanceManager performanceManager,
        IFeedbackManager feedbackManager,
        IBlacklistManager blacklistManager,
        IDialogs dialogs,
        XamlRootHelper xamlRootHelper) : base(dispatcherQueueHelper)
    {
        _pickerWrapper = pickerWrapper;
        _fileWrapper = fileWrapper;
        _performanceManager = performanceManager;
        _feedbackManager = feedbackManager;
        _blacklistManager = blacklistManager;
        _dialogs = dialogs;
        _xamlRootHelper = xamlRootHelper;

        _collection = new ObservableCollection<BlacklistDisplayModel>();

        // These handlers are the only place entries are added to or removed from the collection
        // after the first load.
        _blacklistManager.ModelsAddedOrUpdated += BlacklistManagerOnModelsAddedOrUpdated;
        _blacklistManager.EntriesRemoved += BlacklistManagerOnEntriesRemoved;

        _selectedItems = new List<BlacklistDisplayModel>();

        // All three start enabled, so the buttons are usable before any selection is made.
        ImportEnabled = true;
        ExportEnabled = true;
        RemoveFromBlacklistEnabled = true;
    }

    /// <summary>
    /// This and the four properties after it raise PropertyChanged only when the value really
    /// changes, so setting the same value twice notifies the view once.
    /// </summary>
    public int BlacklistEntries
    {
        get => _blacklistEntries;
        private set
        {
            if (_blacklistEntries == value)
            {
                return;
            }

            _blacklistEntries = value;
            OnPropertyChanged(nameof(BlacklistEntries));
        }
    }

    public bool ExportEnabled
    {
        get => _exportEnabled;
        private set
        {
            if (_exportEnabled == value)
            {
                return;
            }

            _exportEnabled = value;
            OnPropertyChanged(nameof(ExportEnabled));
        }
    }

    public bool ImportEnabled
    {
        get => _importEnabled;
        private set
        {
            if (_importEnabled == value)
            {
                return;
            }

            _importEnabled = value;
            OnPropertyChanged(nameof(ImportEnabled));
        }
    }

    public bool RemoveFromBlacklistEnabled
    {
        get => _removeFromBlacklistEnabled;
        private set
        {
            if (_removeFromBlacklistEnabled == value)
            {
                return;
            }

            _removeFromBlacklistEnabled = value;
            OnPropertyChanged(nameof(RemoveFromBlacklistEnabled));
        }
    }

    public bool ShowProcessingIcon
    {
        get => _showProcessingIcon;
        private set
        {
            if (_showProcessingIcon == value)
            {
                return;
            }

            _showProcessingIcon = value;
            OnPropertyChanged(nameof(ShowProcessingIcon));
        }
    }

    public void BlacklistGrid_OnSelectionChanged(object sender,
        SelectionChangedEventArgs args)
    {
        if (sender is GridView gridView)
        {
            // Casts each selected item, so the grid must hold only BlacklistDisplayModel items or
            // the cast throws.
            _selectedItems = gridView.SelectedItems.Cast<BlacklistDisplayModel>()
                .ToList();

            RemoveFromBlacklistEnabled = _selectedItems is { Count: > 0 };
        }
    }

    public async Task DeleteEntriesFromBlacklist()
    {
        SetButtonState(false);

        // With an empty selection the buttons are turned off and straight back on and the manager
        // is not called.
        if (_selectedItems is { Count: > 0 })
        {
            // Only the underlying domain models are passed on; the displayed collection is changed
            // later, if at all, by the EntriesRemoved handler.
            await _blacklistManager.RemoveItemsFromBlacklistAsync(_selectedItems.Select(x => x.DomainBlacklistModel)
                .ToList())
                .ConfigureAwait(false);
        }

        SetButtonState(true);
    }

    public override async ValueTask DisposeAsync()
    {
        // Unhooking first stops a late event from adding entries after the clear below.
        _blacklistManager.ModelsAddedOrUpdated -= BlacklistManagerOnModelsAddedOrUpdated;
        _blacklistManager.EntriesRemoved -= BlacklistManagerOnEntriesRemoved;

        // Waits for any handler or export still holding the collection before clearing it.
        await _collectionSemaphore.WaitAsync()
            .ConfigureAwait(true);

        try
        {
            CollectionView.Clear();
        }
        finally
        {
            _collectionSemaphore.Release();
        }

        await base.DisposeAsync()
            .ConfigureAwait(true);
    }

    public async Task ExportBlacklistFileAsync()
    {
        // The picker offers both extensions and proposes "Blacklist.json", so JSON is written
        // unless the user picks a .txt name.
        var file =
            await _pickerWrapper
                .PickSaveFileAsync(new KeyValuePair<string, List<string>>("Blacklist File",
                        [StaticStrings.TextExtension, StaticStrings.JsonExtension]),
                    "Blacklist.json")
                .ConfigureAwait(false);

        // A cancelled picker gives null; nothing is exported and the button state is left
        // untouched.
        if (file == null)
        {
            return;
        }

        await ExportBlacklistToFileAsync(file.Path)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Exports to the file the caller chose: text for a .txt path, JSON for a .json path.
    /// </summary>
    public async Task ExportBlacklistToFileAsync(string filePath)
    {
        SetButtonState(false);
        bool successfulExport = false;

        // The extension test is case-insensitive, so "LIST.TXT" is treated as text.
        if (filePath.ToLowerInvariant()
            .EndsWith(StaticStrings.TextExtension))
        {
            await HandleNextGenBlacklistExportAsync(filePath)
                .ConfigureAwait(false);

            successfulExport = true;
        }

        // A path ends with at most one of the two extensions, so at most one branch runs; a path
        // with neither writes nothing and shows no dialog.
        if (filePath.ToLowerInvariant()
            .EndsWith(StaticStrings.JsonExtension))
        {
            await HandleModernBlacklistExportAsync(filePath)
                .ConfigureAwait(false);

            successfulExport = true;
        }

        // The dialog needs a XamlRoot to attach to and must be shown through the dispatcher queue,
        // so it is skipped when either is missing.
        if (_xamlRootHelper.XamlRoot != null && DispatcherQueueHelper.DispatchQueue != null &&
            successfulExport)
        {
            await DispatcherQueueHelper.DispatchQueue.EnqueueAsync(async () =>
                {
                    await _dialogs
                        .ShowMessageDialogAsync("Export Completed", "Blacklist file export has been completed",
                            _xamlRootHelper.XamlRoot)
                        .ConfigureAwait(false);
                });
        }

        SetButtonState(true);
    }

    public async Task ImportBlacklistFileAsync()
    {
        // Only .txt and .json files are offered; a cancelled picker returns null.
        var file = await _pickerWrapper
            .PickSingleFileToOpenAsync([StaticStrings.TextExtension, StaticStrings.JsonExtension])
            .ConfigureAwait(false);

        if (file == null)
        {
            return;
        }

        await ImportBlacklistFromFileAsync(file.Path)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Imports the file the caller chose: text for a .txt path, JSON for a .json path.
    /// </summary>
    public async Task ImportBlacklistFromFileAsync(string filePath)
    {
        SetButtonState(false);

        bool success = false;
        var feedbackControl =
            _feedbackManager.CreateIndeterminateProgressFeedbackEntry("Importing Blacklist entries",
                "Importing Blacklist entries", Shared.ResourcePathBuilder.StaticIconPaths.BlacklistImportIcon);

        // If the path matches neither extension, or the file can't be read or parsed, success
        // stays false and the failure dialog is shown.
        try
        {
            // Each branch replaces success with the import result, so a recognised file that the
            // manager reports as not imported still counts as a failure.
            if (filePath.ToLowerInvariant()
                .EndsWith(StaticStrings.TextExtension))
            {
                success = await HandleNextGenBlacklistImportAsync(filePath)
                    .ConfigureAwait(false);
            }

            if (filePath.ToLowerInvariant()
                .EndsWith(StaticStrings.JsonExtension))
            {
                success = await HandleBlacklistImportAsync(filePath)
                    .ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            // The error is only logged here; the user sees the generic failure dialog below
            // because success is still false.
            Log.Logger.Error(ex, "An error occurred while importing blacklist entries from {FilePath}", filePath);
        }

        if (_xamlRootHelper.XamlRoot != null && DispatcherQueueHelper.DispatchQueue != null && !success)
        {
            await DispatcherQueueHelper.DispatchQueue.EnqueueAsync(async () =>
                {
                    await _dialogs
                        .ShowMessageDialogAsync("Import Failed",
                            "An error occurred while importing blacklist entries. See the log for more details",
                            _xamlRootHelper.XamlRoot)
                        .ConfigureAwait(false);
                });
        }

        // The progress entry is removed and the buttons are enabled again.
        _feedbackManager.RemoveEntry(feedbackControl);
        SetButtonState(true);
    }

    public override async Task InitAsync(GridView sortingGrid)
    {
        // The collection and the display model type are handed to the base class before any entry
        // is loaded into the collection.
        await InitAsync(_collection,
                sortingGrid,
                [typeof(BlacklistDisplayModel)],
                [typeof(BlacklistDisplayModel)],
                [typeof(BlacklistDisplayModel)])
            .ConfigureAwait(true);

        // ConfigureAwait(true) keeps the load on the calling context, after the base set-up above
        // has finished.
        await LoadBlacklistEntriesAsync()
            .ConfigureAwait(true);
    }

    private async void BlacklistManagerOnEntriesRemoved(object? sender,
        List<string> e)
    {
        await _collectionSemaphore.WaitAsync()
            .ConfigureAwait(false);

        try
        {
            // The matches are copied with ToList first, because removing from _collection while
            // enumerating it would throw.
            foreach (var entry in _collection.Where(x =>
                             e.Contains(x.DomainBlacklistModel.Fingerprint))
                         .ToList())
            {
                _collection.Remove(entry);
                // One decrement per removed entry; fingerprints not in the collection change
                // neither the collection nor the count.
                BlacklistEntries--;
            }
        }
        finally
        {
            _collectionSemaphore.Release();
        }
    }

    private async void BlacklistManagerOnModelsAddedOrUpdated(object? sender,
        List<DomainBlacklistModel> e)
    {
        SetButtonState(false);
        // Evaluated lazily, so it is re-read from e each time the lookup below checks a
        // fingerprint.
        var updatedPrints = e.Select(x => x.Fingerprint);

        try
        {
            await _collectionSemaphore.WaitAsync()
                .ConfigureAwait(false);

            // Entries already shown are those whose fingerprint appears in the incoming list;
            // these are updated in place rather than replaced.
            var existingEntries = _collection.Where(x => updatedPrints.Contains(x.DomainBlacklistModel.Fingerprint));
            var existingModels = new List<DomainBlacklistModel>();

            foreach (var entry in existingEntries.Select(x => x.DomainBlacklistModel))
            {
                // Takes the first incoming model with that fingerprint; if several share it, only
                // the first updates the entry.
                var model = e.First(x => x.Fingerprint == entry.Fingerprint);
                entry.Update(model);

                // Collected so the loop below can tell which incoming models were already shown.
                existingModels.Add(model);
            }

            // Everything not used for an in-place update becomes a new row; for example 5 incoming
            // models of which 2 match add 3 rows and raise the count by 3.
            foreach (var newEntry in e.Except(existingModels))
            {
                _collection.Add(new BlacklistDisplayModel(newEntry));
                BlacklistEntries++;
            }
        }
        finally
        {
            _collectionSemaphore.Release();
        }

        SetButtonState(true);
    }

    private async Task<bool> HandleBlacklistImportAsync(string filePath)
    {
        string jsonString = await _fileWrapper.ReadAllTextAsync(filePath)
            .ConfigureAwait(false);

        // An empty file yields false without calling the manager; malformed JSON throws and
        // reaches the caller's catch.
        if (!string.IsNullOrEmpty(jsonString))
        {
            var blacklistData =
                JsonSerializer.Deserialize(jsonString, BlacklistExportJsonContext.Default.BlacklistExport);

            if (blacklistData != null)
            {
                // Entries are matched by fingerprint: the ids of the exporting database mean nothing here.
                blacklistData.BlacklistEntries.ForEach(x => x.Id = 0);
                // The manager's own result becomes the import result.
                return await _blacklistManager.ImportBlacklistItemsAsync(blacklistData.BlacklistEntries)
                    .ConfigureAwait(false);
            }
        }

        return false;
    }

    private async Task HandleModernBlacklistExportAsync(string filePath)
    {
        var blacklistData = new BlacklistExport();

        try
        {
            await _collectionSemaphore.WaitAsync()
                .ConfigureAwait(false);

            // Copying the models while holding the semaphore gives a consistent snapshot;
            // serialising and writing happen after the release, so slow disk work does not block
            // the event handlers.
            blacklistData.BlacklistEntries.AddRange(_collection.Select(x => x.DomainBlacklistModel)
                .OrderBy(x => x.Fingerprint));
        }
        finally
        {
            _collectionSemaphore.Release();
        }

        // Uses the source-generated BlacklistExportJsonContext, the same contract
        // HandleBlacklistImportAsync reads back.
        string jsonString = JsonSerializer.Serialize(blacklistData, BlacklistExportJsonContext.Default.BlacklistExport);

        await _fileWrapper.WriteAllTextAsync(filePath, jsonString)
            .ConfigureAwait(false);
    }

    private async Task HandleNextGenBlacklistExportAsync(string filePath)
    {
        var builder = new StringBuilder();
        var entries = new List<DomainBlacklistModel>();

        await _collectionSemaphore.WaitAsync()
            .ConfigureAwait(false);

        try
        {
            // The sorted snapshot is taken under the semaphore; building the text and writing the
            // file happen after release.
            entries = _collection.OrderBy(x => x.DomainBlacklistModel.Fingerprint)
                .Select(x => x.DomainBlacklistModel)
                .ToList();
        }
        finally
        {
            _collectionSemaphore.Release();
        }

        foreach (var entry in entries)
        {
            // Writes one "Fingerprint|Reason" line per entry, ended by CRLF on every system, the
            // format the text import reads.
            builder.Append($"{entry.Fingerprint}|{entry.Reason}\r\n");
        }

        await _fileWrapper.WriteAllTextAsync(filePath, builder.ToString())
            .ConfigureAwait(false);
    }

    private async Task<bool> HandleNextGenBlacklistImportAsync(string filePath)
    {
        string fileContent = await _fileWrapper.ReadAllTextAsync(filePath)
            .ConfigureAwait(false);

        if (!string.IsNullOrEmpty(fileContent))
        {
            var entryBag = new ConcurrentBag<DomainBlacklistModel>();
            // A file ending in CRLF gives a final empty part, which the length check below drops.
            string[] parts = fileContent.Split("\r\n");

            // Lines are parsed in parallel into a concurrent bag, so the list handed to the
            // manager is not in file order.
            Parallel.ForEach(parts,
                _performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None), entry =>
                {
                    string[] props = entry.Split("|");

                    // Only lines with exactly one "|" are kept: blank lines, lines without a
                    // separator and reasons that themselves contain "|" (three or more parts) are
                    // skipped silently.
                    if (props.Length == 2)
                    {
                        var model = new DomainBlacklistModel
                        {
                            Fingerprint = props[0],
                            Reason = props[1]
                        };

                        entryBag.Add(model);
                    }
                });

            // A non-empty file with no valid line still calls the manager with an empty list, and
            // its result decides success.
            return await _blacklistManager.ImportBlacklistItemsAsync(entryBag.ToList())
                .ConfigureAwait(false);
        }

        return false;
    }

    private async Task LoadBlacklistEntriesAsync()
    {
        var entries = await _blacklistManager.GetAllBlacklistDisplayModelsAsync()
            .ConfigureAwait(true);

        // The count is set before the entries are added, so for a moment it can be ahead of the
        // collection.
        BlacklistEntries = entries.Count;

        // Held while adding so an add/update event arriving during the load cannot interleave with
        // it and duplicate a row.
        await _collectionSemaphore.WaitAsync()
            .ConfigureAwait(true);

        try
        {
            foreach (var entry in entries)
            {
                _collection.Add(entry);
            }
        }
        finally
        {
            _collectionSemaphore.Release();
        }
    }

    /// <summary>
    /// Sets all three buttons to the same value regardless of the current selection, and shows the
    /// processing icon exactly while they are off.
    /// </summary>
    private void SetButtonState(bool newState)
    {
        ImportEnabled = newState;
        ExportEnabled = newState;
        RemoveFromBlacklistEnabled = newState;

        ShowProcessingIcon = !newState;
    }
}
