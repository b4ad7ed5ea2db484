/*
 * Maintains the user files of the currently focused anime for a sortable grid, together with
 * totals for all files and for the selection. On InitAsync, and on each Anime focus change,
 * RetrieveFilesForDisplayAsync runs one call at a time under a semaphore. It releases the previous
 * cache entry and its Files subscription, loads the new entry and its files from the global cache,
 * subscribes to its Files collection, and fills CollectionView. Later Add, Remove and Reset
 * changes to Files are copied into _collection under a lock, and each change to _collection
 * attaches context menus and refreshes the total count and size. Changes to SelectedItems
 * recompute the selected count, size and duration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.ContextMenu;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.DragAndDrop;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Files;
using NorveRix.Models.FocusEngine;
using NorveRix.Models.Interfaces;
using Microsoft.UI.Xaml.Controls;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.DragAndDrop;

namespace NorveRix.Controls.ControlsFiles.UserFiles;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(UserFilesContext))]
public sealed class UserFilesContext : FullShapingContextBase
{
    /// <summary>
    /// This is the collection registered with the base InitAsync; every change to it recalculates
    /// TotalFileCount and TotalFileSize.
    /// </summary>
    private readonly ObservableCollection<DomainUserFileModel> _collection;
    /// <summary>
    /// Serialises the handling of Files change events, which may arrive from more than one thread.
    /// </summary>
    private readonly Lock _collectionLock = new();
    private readonly IContextMenuMethodWrapper _contextMenuAssistant;
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;
    /// <summary>
    /// This semaphore has a count of one, so a focus change that arrives during a retrieval waits
    /// for it to finish instead of interleaving its clears and adds.
    /// </summary>
    private readonly SemaphoreSlim _retrievalSemaphore = new(1);
    /// <summary>
    /// Holds the focused anime's cache entry; it is null until a retrieval finds one and becomes
    /// null again when that entry is released.
    /// </summary>
    private AnimeDisplayModel? _anime;
    /// <summary>
    /// Starts as Normal and afterwards follows the value stored in the loaded anime's user data.
    /// </summary>
    private string? _fileCollectionType;
    private string? _selectedDuration;
    private int _selectedFileCount;
    private string? _selectedFileSize;
    private int _totalFileCount;
    private string? _totalFileSize;

    /// <summary>
    /// Every handler attached here is detached again in DisposeAsync.
    /// </summary>
    public UserFilesContext(DispatcherQueueHelper dispatcherQueueHelper, IFocusManager focusManager,
        IGlobalCache globalCache, ILogger logger, IContextMenuAssistant contextMenuAssistant) : base(
        dispatcherQueueHelper)
    {
        _focusManager = focusManager;
        _globalCache = globalCache;
        _contextMenuAssistant = contextMenuAssistant;
        _logger = logger.ForContext<UserFilesContext>();
        _collection = new ObservableCollection<DomainUserFileModel>();
        SelectedItems = new ObservableCollection<DomainUserFileModel>();
        _collection.CollectionChanged += CollectionOnCollectionChanged;
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;
        SelectedItems.CollectionChanged += SelectedItemsOnCollectionChanged;
        // These starting labels make the view show zero totals before any files arrive.
        TotalFileSize = "0 bytes";
        SelectedFileSize = "0 bytes";
        SelectedDuration = StaticStrings.ZeroTime;
        _fileCollectionType = FileCollectionTypeEnum.Normal;
    }

    public string? FileCollectionTypeValue
    {
        get => _fileCollectionType;
        set
        {
            // An ordinal comparison skips unchanged values, so assigning the same type again
            // during a retrieval raises no event and triggers no save.
            if (string.Equals(_fileCollectionType, value, StringComparison.Ordinal))
                return;
            _fileCollectionType = value;
            OnPropertyChanged();
            // Until an anime is loaded, the value is only held locally.
            if (_anime is null)
                return;
            _anime.UserData.CollectionFileType = value;
            // The save is not awaited, so the setter returns without waiting for it to finish.
            _globalCache.SaveUserDataAsync(_anime!.UserData).ConfigureAwait(false);
        }
    }

    public string? SelectedDuration
    {
        get => _selectedDuration;
        private set
        {
            if (string.Equals(_selectedDuration, value, StringComparison.Ordinal))
                return;
            _selectedDuration = value;
            OnPropertyChanged();
        }
    }

    public int SelectedFileCount
    {
        get => _selectedFileCount;
        private set
        {
            if (_selectedFileCount == value)
                return;
            _selectedFileCount = value;
            OnPropertyChanged();
        }
    }

    public string? SelectedFileSize
    {
        get => _selectedFileSize;
        private set
        {
            if (string.Equals(_selectedFileSize, value, StringComparison.Ordinal))
                return;
            _selectedFileSize = value;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<DomainUserFileModel> SelectedItems { get; }

    public int TotalFileCount
    {
        get => _totalFileCount;
        private set
        {
            if (_totalFileCount == value)
                return;
            _totalFileCount = value;
            OnPropertyChanged();
        }
    }

    public string? TotalFileSize
    {
        get => _totalFileSize;
        private set
        {
            if (string.Equals(_totalFileSize, value, StringComparison.Ordinal))
                return;
            _totalFileSize = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Undoes the subscriptions made by the constructor and by the last retrieval, and tells the
    /// global cache that the current entry is no longer used.
    /// </summary>
    public override ValueTask DisposeAsync()
    {
        if (_anime is not null)
        {
            if (_anime.FileCollection is not null)
                _anime.FileCollection.Files.CollectionChanged -= FilesOnCollectionChanged;
            _globalCache.EntryNoLongerUsed(_anime.Id);
        }

        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;
        _collection.CollectionChanged -= CollectionOnCollectionChanged;
        SelectedItems.CollectionChanged -= SelectedItemsOnCollectionChanged;
        CollectionView.Clear();
        return base.DisposeAsync();
    }

    /// <summary>
    /// Registers _collection and the grid with the base class, passing DomainUserFileModel in each
    /// of the three type lists, and then loads the files for whichever anime is focused at that
    /// moment.
    /// </summary>
    public override async Task InitAsync(GridView sortingGrid)
    {
        await InitAsync(_collection, sortingGrid, [typeof(DomainUserFileModel)], [typeof(DomainUserFileModel)],
                [typeof(DomainUserFileModel)])
            .ConfigureAwait(false);
        await RetrieveFilesForDisplayAsync().ConfigureAwait(false);
    }

    public void OnFileDragStart(object sender, DragItemsStartingEventArgs e)
    {
        // The anime drag data is built once and serialised into every item's StringIdentifier;
        // without a loaded anime that field is an empty string.
        var animeDragData = _anime is not null ? new FileAnimeDragData(_anime.DomainAnime) : null;
        var list = new List<DragData>();
        foreach (var item in e.Items)
        {
            // Items that do not implement IIntegerDragItem are skipped, so the package can carry
            // an empty list.
            if (item is not IIntegerDragItem integerDragItem)
                continue;
            list.Add(new DragData
            {
                DataType = integerDragItem.EntryType,
                IntegerIdentifier = integerDragItem.Identifier,
                StringIdentifier =
                    animeDragData is null ? string.Empty : JsonSerializer.Serialize(animeDragData)
            });
        }

        // The whole list travels as one JSON text, offered as a copy.
        e.Data.SetText(JsonSerializer.Serialize(new DragDataCollection(list)));
        e.Data.RequestedOperation = Windows.ApplicationModel.DataTransfer.DataPackageOperation.Copy;
    }

    /// <summary>
    /// Applies only the difference instead of clearing, so only real changes raise events. For
    /// example, a current selection {A,B} and a new list {B,C} adds C and then removes A,
    /// recalculating the selected totals after each step. Except also drops duplicates in the new
    /// list.
    /// </summary>
    public void SetSelectedItems(List<DomainUserFileModel> selectedTickets)
    {
        var newlySelected = selectedTickets.Except(SelectedItems).ToList();
        var deselected = SelectedItems.Except(selectedTickets).ToList();
        foreach (var newItem in newlySelected)
            SelectedItems.Add(newItem);
        foreach (var oldItem in deselected)
            SelectedItems.Remove(oldItem);
    }

    private void CollectionOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Each added file gets the menu factory, and the totals are recomputed over the whole
        // collection; for example, files of 1024 and 2048 bytes give a count of 2 and 3072 bytes
        // passed to ConvertBytesToReadableSize.
        foreach (var item in e.NewItems?.Cast<DomainUserFileModel>() ?? [])
            item.SetContextMenu(GetContextMenu);
        TotalFileCount = _collection.Count;
        TotalFileSize = _collection.Sum(x => x.Size).ConvertBytesToReadableSize();
    }

    private void FilesOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Exceptions are logged at Debug level and swallowed, so a failed update does not
        // propagate back to whatever raised the Files event.
        using (_collectionLock.EnterScope())
        {
            try
            {
                // Only Add, Remove and Reset are copied across; Replace and Move events change
                // nothing here.
                if (e is { Action: NotifyCollectionChangedAction.Add, NewItems: not null })
                    foreach (var item in e.NewItems)
                        _collection.Add((DomainUserFileModel)item);
                else if (e is { Action: NotifyCollectionChangedAction.Remove, OldItems: not null })
                    foreach (var item in e.OldItems)
                        _collection.Remove((DomainUserFileModel)item);
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                    _collection.Clear();
            }
            catch (Exception ex)
            {
                _logger.Debug(ex, "An error occured while updating file collection.");
            }
        }
    }

    private void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        // Only Anime focus changes cause a reload; the call is not awaited, so the handler returns
        // at once and the semaphore orders any overlapping reloads.
        if (e.FocusType != DataTypes.Anime)
            return;
        RetrieveFilesForDisplayAsync();
    }

    private CollectionFileContextMenu GetContextMenu()
    {
        // The selection and file collection are read through a lambda when the menu uses them, not
        // when the menu is created.
        return new CollectionFileContextMenu(_contextMenuAssistant,
            () => (SelectedItems.ToList(), _anime?.FileCollection));
    }

    private async Task RetrieveFilesForDisplayAsync()
    {
        await _retrievalSemaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            // The focus is read after the semaphore is acquired, so a queued retrieval uses the
            // latest focused entry.
            var focusEntry = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime);
            CollectionView.Clear();
            if (_anime?.FileCollection is not null)
            {
                _globalCache.EntryNoLongerUsed(_anime.Id);
                _anime.FileCollection.Files.CollectionChanged -= FilesOnCollectionChanged;
                _anime = null;
            }

            // When nothing is focused, the view stays empty and _anime stays null.
            if (focusEntry is null)
                return;
            _anime = await _globalCache.RetrieveEntryItemAsync(focusEntry.Id)
                .ConfigureAwait(false);
            if (_anime is null)
                return;

            await _globalCache.LoadFilesForAnimeAsync(_anime).ConfigureAwait(false);
            if (_anime.FileCollection is null)
                return;
            // Subscribes first and then copies the files through ExecuteLockedQuery, so later
            // changes reach _collection through FilesOnCollectionChanged.
            _anime.FileCollection.Files.CollectionChanged += FilesOnCollectionChanged;
            var files = _anime.FileCollection.ExecuteLockedQuery(x => x.ToList());
            FileCollectionTypeValue = _anime.UserData.CollectionFileType;
            // Refresh is deferred while the files are added with a 15 ms pause between them; 200
            // files take at least 3 seconds, and the semaphore stays held throughout.
            using (CollectionView.DeferRefresh())
            {
                foreach (var file in files)
                {
                    CollectionView.Add(file);
                    await Task.Delay(TimeSpan.FromMilliseconds(15));
                }
            }
        }
        finally
        {
            // Releasing in finally frees the semaphore on early returns and exceptions as well.
            _retrievalSemaphore.Release();
        }
    }

    private void SelectedItemsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs? e)
    {
        SelectedFileCount = SelectedItems.Count;
        SelectedFileSize = SelectedItems.Sum(x => x.Size).ConvertBytesToReadableSize();
        // Sums FileLength as seconds, counting files without a KnownFile as 0; for example, 3725
        // seconds is shown as 01:02:05.
        SelectedDuration = SelectedFileCount == 0
            ? StaticStrings.ZeroTime
            : TimeSpan.FromSeconds(SelectedItems.Sum(x => x.KnownFile?.FileDetails.FileLength ?? 0)).ToString(@"hh\:mm\:ss");
    }
}
