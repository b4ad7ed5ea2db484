/*
 * Backs the queue list view by keeping the selected queue in step with the focus manager, enabling
 * delete and rename while a queue is selected, and handling anime entries dragged onto queues. The
 * initial selection comes from the queue the focus manager reports as focused. Renaming stores the
 * selected queue in _beforeSelected, and when the queue collection later raises an Add holding
 * that object, the selection is restored. Drag-over highlights the hovered queue and returns true
 * only when some dragged anime id is not already in it; a drop adds each dragged anime to the
 * queue at the drop index.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Controls.Shared.DragAndDrop;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Provider;
using Microsoft.UI.Xaml;
using PropertyChanged;
using Serilog;
using VaraniumSharp.Attributes;
using Windows.ApplicationModel.DataTransfer;

namespace NorveRix.Controls.Queues;

/// <summary>
/// Context for the <see cref="QueueList" />.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(QueueListContext))]
[AddINotifyPropertyChangedInterface]
public sealed class QueueListContext : INotifyPropertyChanged
{
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;
    private readonly IProviderManager _providerManager;

    /// <summary>
    /// Holds the queue being renamed until the collection adds it again; while null,
    /// QueuesOnCollectionChanged ignores every change.
    /// </summary>
    private QueueDisplayModel? _beforeSelected;
    private QueueDisplayModel? _selectedItem;

    /// <summary>
    /// Constructor for the <see cref="QueueListContext" />.
    /// </summary>
    public QueueListContext(
        IQueueManager queueManager, ILogger logger, IGlobalCache globalCache, IProviderManager providerManager,
        IFocusManager focusManager)
    {
        _globalCache = globalCache;
        _providerManager = providerManager;
        _focusManager = focusManager;

        QueueManager = queueManager;
        // This subscription is what lets a renamed queue become selected again once it reappears
        // in the collection.
        QueueManager.Queues.CollectionChanged += QueuesOnCollectionChanged;

        DragModule = new MimetoDragModule(
            DataTypes.Anime.ToString(), DataPackageOperation.Copy, DataPackageOperation.Copy,
            logger.ForContext<QueueListContext>())
        {
            InternalDataDropFunc = InternalDataDropFunc, InternalDragOverFunc = InternalDragOverFunc
        };

        // An Id of 0 means nothing is focused, so the lookup is skipped; with focused Id 5, the
        // queue with Id 5 is selected, or null if none matches.
        if (focusManager.GetCurrentlyFocusedEntry(DataTypes.Queue)?.Id != 0)
        {
            SelectedItem = QueueManager.Queues.FirstOrDefault(x =>
                x.Id == focusManager.GetCurrentlyFocusedEntry(DataTypes.Queue)?.Id);
        }
    }

    /// <inheritdoc cref="INotifyPropertyChanged.PropertyChanged" />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Indicates if the delete button should be enabled.
    /// </summary>
    public bool DeleteButtonEnabled { get; private set; }

    /// <summary>
    /// Drag module for the queue items.
    /// </summary>
    public MimetoDragModule DragModule { get; }

    /// <summary>
    /// The queue manager to access the queues.
    /// </summary>
    public IQueueManager QueueManager { get; }

    /// <summary>
    /// Indicates if the rename button should be enabled.
    /// </summary>
    public bool RenameButtonEnabled { get; private set; }

    /// <summary>
    /// The selected queue item.
    /// </summary>
    public QueueDisplayModel? SelectedItem
    {
        get => _selectedItem;

        set
        {
            // Returning early on an equal value stops the focus manager from being told again
            // about a selection that has not changed.
            if (Equals(_selectedItem, value))
            {
                return;
            }

            _selectedItem = value;
            // Clearing the selection sends Id 0, the same value the constructor treats as no
            // focus.
            _focusManager.SetFocusAsync(value?.Id ?? 0, DataTypes.Queue, nameof(QueueListContext));

            DeleteButtonEnabled = value is not null;
            RenameButtonEnabled = value is not null;
        }
    }

    /// <summary>
    /// Deletes the selected queue.
    /// </summary>
    public async Task DeleteSelectedQueueAsync()
    {
        if (SelectedItem is null)
        {
            return;
        }

        //The deletion of the queue takes care of the selection of the next queue in the list.
        await QueueManager.RemoveQueueAsync(SelectedItem).ConfigureAwait(false);
    }

    /// <summary>
    /// Reverts the background color to the default when the mouse is no longer over a <see cref="QueueItem" />.
    /// </summary>
    // ReSharper disable once UnusedParameter.Global
    public void OnDragLeave(object sender, DragEventArgs e)
    {
        //No item is provided as we want to deselect all
        RemoveCurrentHoverHighlight(-1);
    }

    /// <summary>
    /// Renames the currently selected queue.
    /// </summary>
    public async Task RenameSelectedQueueAsync()
    {
        if (SelectedItem is null)
        {
            return;
        }

        // Remembered so that QueuesOnCollectionChanged can select this queue again when it is
        // added back to the collection.
        _beforeSelected = SelectedItem;

        await QueueManager.RenameQueueAsync(SelectedItem).ConfigureAwait(false);
    }

    private async Task InternalDataDropFunc(List<VaraniumSharp.WinUI.DragAndDrop.DragData> dragData, int index)
    {
        // Passing -1 matches no position, so whichever queue is highlighted loses its highlight.
        RemoveCurrentHoverHighlight(-1);
        // Only anime-typed drag items that carry an integer id are used; all others are dropped
        // here.
        var ids = dragData.Where(x => x.DataType == DataTypes.Anime.ToString() && x.IntegerIdentifier.HasValue)
            .Select(x => x.IntegerIdentifier.GetValueOrDefault()).ToList();

        var animeEntries = await _globalCache.RetrieveEntryItemsAsync(ids).ConfigureAwait(false);

        QueueDisplayModel queue = QueueManager.Queues[index];

        foreach (AnimeDisplayModel animeEntry in animeEntries)
        {
            await QueueManager.AddAnimeToQueueAsync(animeEntry, queue).ConfigureAwait(false);

            // The cache entry is released only after the anime has been added to the queue.
            _globalCache.EntryNoLongerUsed(animeEntry.Id);
        }
    }

    private bool InternalDragOverFunc(int index, List<VaraniumSharp.WinUI.DragAndDrop.DragData> dragData)
    {
        // The highlight is left alone if it is already on the queue at index, and cleared from any
        // other queue.
        RemoveCurrentHoverHighlight(index);
        // Positions outside the list, such as a negative index, return false and highlight
        // nothing.
        if (index >= 0 && index < QueueManager.Queues.Count)
        {
            QueueManager.Queues[index].IsHovered = true;
            List<int> ids = dragData.Where(x => x.DataType == DataTypes.Anime.ToString() &&
                                                x.IntegerIdentifier.HasValue)
                .Select(x => x.IntegerIdentifier.GetValueOrDefault()).ToList();

            // With dragged ids 3 and 4 and a queue that already holds 3, alreadyIn is 1 and the
            // check returns true; if the queue holds both, it returns false. An empty id list
            // gives 0 < 0, which is false.
            int alreadyIn = QueueManager.Queues[index].DomainQueue.GetAnimeIdsInQueue(_providerManager.DisplayProvider)
                .Count(ids.Contains);

            return alreadyIn < ids.Count;
        }

        return false;
    }

    private void QueuesOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (_beforeSelected is null)
        {
            return;
        }

        switch (e.Action)
        {
            // Only Add is handled, so other actions leave the pending restore in place.
            case NotifyCollectionChangedAction.Add:

                // This matches only when the stored queue itself is among the added items.
                if (e.NewItems?.Contains(_beforeSelected) ?? false)
                {
                    SelectedItem = _beforeSelected;
                    _beforeSelected = null;
                }

                break;
        }
    }

    private void RemoveCurrentHoverHighlight(int index)
    {
        // Only the first hovered queue is looked at, since at most one highlight is expected at a
        // time.
        QueueDisplayModel? highlightedQueue = QueueManager.Queues.FirstOrDefault(x => x.IsHovered);
        if (highlightedQueue is not null && QueueManager.Queues.IndexOf(highlightedQueue) != index)
        {
            highlightedQueue.IsHovered = false;
        }
    }
}
