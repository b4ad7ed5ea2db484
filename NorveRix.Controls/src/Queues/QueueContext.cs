using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Timers;
using NorveRix.Controls.Enumerations;
using NorveRix.Controls.Shared.DragAndDrop;
using NorveRix.Management.Interfaces;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.DragAndDrop;
using Windows.ApplicationModel.DataTransfer;

namespace NorveRix.Controls.Queues;

/// <summary>
///     The context used in conjunction with the queue viewer.
/// </summary>
[AutomaticContainerRegistration(typeof(QueueContext))]
public sealed class QueueContext : INotifyPropertyChanged, IAsyncDisposable
{
    /// <summary>
    ///     Backing field for <see cref="EnableDeleteButton" />.
    /// </summary>
    private bool _enableDeleteButton;

    /// <summary>
    ///     The focus manager.
    /// </summary>
    private readonly IFocusManager _focusManager;

    /// <summary>
    /// The global cache supplies the anime entries for dropped ids.
    /// </summary>
    private readonly IGlobalCache _globalCache;

    /// <summary>
    ///     Backing field for <see cref="Queue" />.
    /// </summary>
    private QueueDisplayModel? _queue;

    /// <summary>
    ///     Holds a collection of the queue entry anime ids.
    /// </summary>
    private readonly List<int> _queueIds;

    /// <summary>
    ///     The queue manager.
    /// </summary>
    private readonly IQueueManager _queueManager;

    /// <summary>
    ///     Holds an Anime id that will need to be removed from the queue.
    /// </summary>
    private int? _removedId;

    /// <summary>
    ///     Backing field for <see cref="SaveInProgress" />.
    /// </summary>
    private bool _saveInProgress;

    /// <summary>
    ///     Holds the selected entry.
    /// </summary>
    private AnimeDisplayModel? _selectedItem;

    public QueueContext(IQueueManager queueManager, IFocusManager focusManager, IGlobalCache globalCache,
        ILogger logger)
    {
        _queueManager = queueManager;
        _focusManager = focusManager;
        _globalCache = globalCache;
        _queueIds = new List<int>();

        // A focus id of 0 means no entry of that type is focused.
        var entryFocusQueue = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Queue)?.Id ?? 0;
        if (entryFocusQueue != 0)
            SetFocusedQueueAsync(entryFocusQueue).ConfigureAwait(false);

        var entryFocusAnime = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime)?.Id ?? 0;
        if (entryFocusAnime != 0)
            SetFocusedAnime(entryFocusAnime);

        // This handler is removed again in DisposeAsync.
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;

        // The drop target accepts only anime drag data, by copy or by move.
        DragModule = new MimetoDragModule(DataTypes.Anime.ToString(),
            DataPackageOperation.Copy | DataPackageOperation.Move,
            DataPackageOperation.Copy | DataPackageOperation.Move, logger.ForContext<QueueContext>())
        {
            InternalDataDropFunc = InternalDataDropFunc,
            InternalDropDuplicateCheckFunc = InternalDropDuplicateCheckFunc,
            Orientation = DragTargetOrientation.Table
        };
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     The drag module used for dropping entries into the queue.
    /// </summary>
    public MimetoDragModule DragModule { get; }

    /// <summary>
    ///     Returns a bool value indicating whether the delete button should be enabled.
    /// </summary>
    public bool EnableDeleteButton
    {
        get => _enableDeleteButton;
        private set
        {
            if (_enableDeleteButton == value)
                return;

            _enableDeleteButton = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     Returns a value indicating whether a queue save operation is in progress.
    /// </summary>
    public bool SaveInProgress
    {
        get => _saveInProgress;
        private set
        {
            if (_saveInProgress == value)
                return;

            _saveInProgress = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     Holds the currently selected item.
    /// </summary>
    public AnimeDisplayModel? SelectedItem
    {
        get => _selectedItem;
        set
        {
            if (Equals(_selectedItem, value))
                return;

            _selectedItem = value;
            OnPropertyChanged();
            // The selection is pushed to the focus manager, and 0 is sent when it is cleared. The
            // delete button is enabled only while an entry is selected.
            _focusManager.SetFocusAsync(value?.Id ?? 0, DataTypes.Anime, nameof(QueueContext)).ConfigureAwait(false);
            SetButtonState(_selectedItem != null);
        }
    }

    /// <summary>
    ///     Holds the currently selected queue.
    /// </summary>
    public QueueDisplayModel? Queue
    {
        get => _queue;
        private set
        {
            if (Equals(_queue, value))
                return;

            _queue = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     Deletes the selected entry.
    /// </summary>
    public async Task DeleteSelectedEntryAsync()
    {
        // Nothing happens without both a selection and a queue.
        if (SelectedItem == null || Queue == null)
            return;

        await _queueManager.RemoveAnimeFromQueueAsync(SelectedItem, Queue).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public ValueTask DisposeAsync()
    {
        // The queue is marked as no longer viewed, so the manager sees it released, and its
        // changes no longer reach this context.
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;

        if (Queue != null)
        {
            Queue.QueueBeingViewed = false;
            Queue.QueueEntries.CollectionChanged -= QueueEntriesOnCollectionChanged;
        }

        return ValueTask.CompletedTask;
    }

    /// <summary>
    ///     Handles the <see cref="IFocusManager.FocusItemChanged" /> event.
    /// </summary>
    /// <param name="sender">
    ///     The source of the event.
    /// </param>
    /// <param name="e">
    ///     A <see cref="FocusEntry" /> that contains the event data.
    /// </param>
    private async void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        // Focus changes for any other data type are ignored.
        if (e.FocusType != DataTypes.Queue &&
            e.FocusType != DataTypes.Anime)
            return;

        if (e.FocusType == DataTypes.Anime)
            SetFocusedAnime(e.Id);
        else
            await SetFocusedQueueAsync(e.Id);
    }

    private async Task InternalDataDropFunc(List<DragData> dragData, int index)
    {
        if (Queue == null)
            return;

        SaveInProgress = true;
        try
        {
            // Only anime drag data carrying an integer id is inserted. Other dragged items are
            // ignored.
            var ids = dragData.Where(x => x.DataType == DataTypes.Anime.ToString() && x.IntegerIdentifier.HasValue)
                .Select(x => x.IntegerIdentifier ?? 0).ToList();
            var entries = await _globalCache.RetrieveEntryItemsAsync(ids).ConfigureAwait(false);
            foreach (var animeEntry in entries)
            {
                // Each entry goes after the one dropped before it, so the dropped entries keep their order.
                await _queueManager.InsertAnimeInQueueAsync(animeEntry, Queue, index++).ConfigureAwait(false);
                // Each entry is released from the global cache once its insert completes.
                _globalCache.EntryNoLongerUsed(animeEntry.Id);
            }
        }
        finally
        {
            // This is reset in finally, so a failed insert does not leave the save indicator stuck
            // on.
            SaveInProgress = false;
        }
    }

    /// <summary>
    ///     Checks the dragged items against the queue items already present and returns the number of duplicates.
    /// </summary>
    /// <param name="draggedFiles">
    ///     The list of dragged files.
    /// </param>
    /// <returns>
    ///     The number of duplicates.
    /// </returns>
    private int InternalDropDuplicateCheckFunc(List<DragData> draggedFiles) =>
        Queue == null
            ? draggedFiles.Count
            : draggedFiles.Count(x => _queueIds.Contains(x.IntegerIdentifier ?? 0));

    /// <summary>
    ///     Raises the <see cref="PropertyChanged" /> event through the notification interceptor.
    /// </summary>
    /// <param name="propertyName">
    ///     The name of the property that changed.
    /// </param>
    private void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // Notifications go through the PropertyChanged.Fody interceptor rather than invoking the
        // event directly.
        PropertyChangedNotificationInterceptor.Intercept(this,
            () => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)), propertyName);
    }

    /// <summary>
    ///     Handles the <see cref="INotifyCollectionChanged.CollectionChanged" /> event.
    /// </summary>
    /// <param name="sender">
    ///     The source of the event.
    /// </param>
    /// <param name="e">
    ///     A <see cref="NotifyCollectionChangedEventArgs" /> that contains the event data.
    /// </param>
    private async void QueueEntriesOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs? e)
    {
        // Reordering the bound collection by drag raises a Remove followed by an Add of the same
        // entry. The removed id is held for 250 ms so that a matching Add can be recognised as a
        // move rather than a new insert. Only the first old item is considered.
        if (e != null && e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
        {
            _removedId = (e.OldItems[0] as AnimeDisplayModel)?.Id;
            var aTimer = new System.Timers.Timer(TimeSpan.FromMilliseconds(250));
            aTimer.Elapsed += (_, _) =>
            {
                _removedId = null;
                aTimer.Dispose();
            };
            aTimer.Start();

            // The id leaves the duplicate list at once. If no matching Add arrives before the
            // timer clears _removedId, the removal stands.
            if (_removedId != null)
                _queueIds.Remove(_removedId.Value);
        }

        if (e != null && e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
        {
            // An Add of the held id within the window is a move. The id is restored and the new
            // order is saved. Other adds only join _queueIds.
            if (e.NewItems[0] is AnimeDisplayModel added && added.Id != _removedId)
                _queueIds.Add(added.Id);
            else if (e.NewItems[0] is AnimeDisplayModel anime && anime.Id == _removedId)
            {
                _queueIds.Add(anime.Id);
                _removedId = null;

                if (Queue != null)
                {
                    SaveInProgress = true;

                    // The domain queue is brought into line with the display order before saving,
                    // so the saved queue reflects the new order.
                    Queue.MatchDomainQueueWithDisplayQueue();
                    await _queueManager.SaveQueueAsync(Queue).ConfigureAwait(false);

                    SaveInProgress = false;
                }
            }
        }
    }

    private void SetButtonState(bool state)
    {
        EnableDeleteButton = state;
    }

    private void SetFocusedAnime(int animeId)
    {
        // The result is null when no queue is set or the anime is not in it.
        var entry = animeId == 0 ? null : Queue?.QueueEntries.FirstOrDefault(x => x.Id == animeId);
        if (entry is null)
        {
            // The selection follows the focus set elsewhere: clearing it sends no focus of its own.
            if (_selectedItem is null)
                return;
            _selectedItem = null;
            OnPropertyChanged(nameof(SelectedItem));
            SetButtonState(false);
            return;
        }

        SelectedItem = entry;
    }

    private async Task SetFocusedQueueAsync(int queueId)
    {
        // Detaching from the previous queue first means its later changes no longer touch
        // _queueIds or trigger saves.
        if (Queue != null)
        {
            Queue.QueueBeingViewed = false;
            Queue.QueueEntries.CollectionChanged -= QueueEntriesOnCollectionChanged;
            _queueIds.Clear();
        }

        // A queue id of 0 means nothing is focused, so the context is left without a queue.
        if (queueId == 0)
        {
            _queueIds.Clear();
            Queue = null;
            return;
        }

        // First throws if no queue has this id.
        var queue = _queueManager.Queues.First(x => x.Id == queueId);

        // ReSharper disable once InvertIf
        if (queue != null && !queue.IsPopulated)
            await _queueManager.LoadQueueAnimeAsync(queue).ConfigureAwait(false);

        Queue = queue;
        Queue.QueueBeingViewed = true;
        // This snapshot of entry ids feeds the duplicate check for drops.
        _queueIds.AddRange(Queue.QueueEntries.Select(x => x.Id));
        Queue.QueueEntries.CollectionChanged += QueueEntriesOnCollectionChanged;
    }
}
