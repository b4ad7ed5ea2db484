/*
 * Keeps an observable, name-sorted collection of anime queue display models in step with the queue
 * repository and the global user-data cache. InitializeAsync loads every stored queue once and
 * wraps each in a display model whose property changes are written back to the repository. Add,
 * rename, remove and insert operations check input through dialogs, change the collection (on the
 * dispatcher queue when one exists) and persist the affected domain queues. Cache user-data events
 * update matching queue entries and their stats before saving. A timer periodically unloads the
 * entries of idle queues and releases them from the cache, and LoadQueueAnimeAsync fetches entries
 * again when a queue is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using Timer = System.Timers.Timer;

namespace NorveRix.Management.Managers.Queue;

/// <summary>
/// Registered as the single IQueueManager instance and resolved at startup, so the cache
/// subscriptions and the eviction timer start with the application.
/// </summary>
[AutomaticContainerRegistration(typeof(IQueueManager), ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public sealed class QueueManager : IQueueManager
{
    private readonly IDialogs _dialogs;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;
    private readonly IProviderManager _providerManager;
    private readonly IRepositoryManager _repositoryManager;
    private readonly XamlRootHelper _xamlRootHelper;
    /// <summary>
    /// Set before the repository calls in InitializeAsync, so a second call made while loading is
    /// still running returns at once.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Taken only by TimerOnElapsed; System.Timers.Timer can raise Elapsed on pool threads, so this
    /// keeps two eviction passes from running at once.
    /// </summary>
    private readonly object _lock = new();

    public QueueManager(IGlobalCache globalCache,
                        ILogger logger,
                        IDialogs dialogs,
                        IRepositoryManager repositoryManager,
                        IProviderManager providerManager,
                        IPerformanceManager performanceManager,
                        XamlRootHelper xamlRootHelper,
                        DispatcherQueueHelper dispatcherQueueHelper)
    {
        _globalCache = globalCache;
        _dialogs = dialogs;
        _repositoryManager = repositoryManager;
        _providerManager = providerManager;
        _xamlRootHelper = xamlRootHelper;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _logger = logger.ForContext<QueueManager>();
        Queues = [];

        // Subscribed at construction; until InitializeAsync fills Queues, the handlers find no
        // queues and do nothing.
        _globalCache.UserDataUpdated += GlobalCacheOnUserDataUpdated;
        _globalCache.UserDataBatchUpdated += GlobalCacheOnUserDataBatchUpdated;

        // The interval comes straight from CacheEvictionDuration in milliseconds, and the timer
        // keeps firing at that interval for the life of this singleton.
        var timer = new Timer(performanceManager.CacheEvictionDuration);
        timer.Elapsed += TimerOnElapsed;
        timer.Start();
    }

    public ObservableCollection<QueueDisplayModel> Queues { get; }

    /// <inheritdoc />
    public async Task AddAnimeToQueueAsync(AnimeDisplayModel anime, QueueDisplayModel queue)
    {
        // Passing the current item count as the index appends the anime to the end of the queue.
        await InsertAnimeInQueueAsync(anime, queue, queue.DomainQueue.ItemsInQueue);
    }

    /// <inheritdoc />
    public async Task AddNewNamedQueueAsync(string queueName)
    {
        await HandleAddingOfNewQueueAsync(queueName).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task AddNewQueueAsync()
    {
        // Unlike AddNewNamedQueueAsync, this path rejects an empty name or a duplicate name before
        // anything is saved.
        var queueName = await _dialogs.ShowTextInputDialogAsync("Enter the name for the new queue", string.Empty, _xamlRootHelper.XamlRoot).ConfigureAwait(false);
        if (string.IsNullOrEmpty(queueName))
        {
            await _dialogs.ShowMessageDialogAsync("Error", "The queue name cannot be empty", _xamlRootHelper.XamlRoot).ConfigureAwait(false);
            return;
        }
        // The duplicate check ignores case, so "Backlog" is refused when "backlog" already exists.
        if (Queues.Any(x => x.DomainQueue.Name.Equals(queueName, StringComparison.InvariantCultureIgnoreCase)))
        {
            await _dialogs.ShowMessageDialogAsync("Error", $"{queueName} already exist, please choose a different name", _xamlRootHelper.XamlRoot).ConfigureAwait(false);
            return;
        }
        await HandleAddingOfNewQueueAsync(queueName).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task InitializeAsync()
    {
        if (_isInitialized)
            return;
        _isInitialized = true;
        var queueRepo = _repositoryManager.RetrieveQueueRepository();
        var ids = await queueRepo.GetAllIdsAsync().ConfigureAwait(false);
        var queues = await queueRepo.GetBatchAsync(ids).ConfigureAwait(false);
        // Queues are added in name order; later additions and renames insert into this order
        // instead of re-sorting it.
        foreach (var queueDomainModel in queues.OrderBy(x => x.Name))
        {
            var queueDisplayModel = new QueueDisplayModel(queueDomainModel, _providerManager.DisplayProvider);
            // Every loaded queue persists its domain model whenever one of its properties changes.
            queueDisplayModel.PropertyChanged += QueueDisplayModelOnPropertyChanged;
            Queues.Add(queueDisplayModel);
        }

        _logger.Information("Queue initialization completed");
    }

    /// <inheritdoc />
    public Task InsertAnimeInQueueAsync(AnimeDisplayModel anime, QueueDisplayModel queue, int index)
    {
        var queueRepo = _repositoryManager.RetrieveQueueRepository();
        // Finds the queue that already holds the anime, using the ids for the anime's own
        // provider; this lookup runs before the dispatched work.
        var currentQueue = Queues.FirstOrDefault(x => x.DomainQueue.GetAnimeIdsInQueue(anime.DomainAnime.Provider).Contains(anime.Id));
        var queuesToUpdate = new List<DomainQueueModel>();
        // When a dispatcher queue exists, the method returns a completed task before the move or
        // the save has run.
        DispatcherOperation(() =>
        {
            // Queuing a completed anime sets its status back to Watching, and the user data is
            // saved in the background without waiting.
            if (anime.UserData.CurrentWatchStatus == WatchStatus.Completed)
            {
                anime.UserData.CurrentWatchStatus = WatchStatus.Watching;
                Task.Run(() => _globalCache.SaveUserDataAsync(anime.UserData));
            }
            // If the anime is already in the target queue, it is removed and inserted again, which
            // reorders it inside that queue.
            if (currentQueue != null)
            {
                currentQueue.RemoveQueueEntry(anime);
                queuesToUpdate.Add(currentQueue.DomainQueue);
            }

            // We want to make sure that an anime doesn't exist in more than 1 queue. Therefore, we need to remove it from the current queue first (if any)
            var properIndex = index > queue.DomainQueue.ItemsInQueue ? queue.DomainQueue.ItemsInQueue : index;
            // The index is capped at the queue's item count: with 3 items and index 10, the anime
            // goes in at position 3, the end.
            queue.InsertQueueEntry(anime, properIndex);
            queuesToUpdate.Add(queue.DomainQueue);
            // The source and target queues are saved together; this save is not awaited.
            queueRepo.BatchAddOrUpdateAsync(queuesToUpdate);
        });
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public async Task LoadQueueAnimeAsync(QueueDisplayModel queue)
    {
        // A queue whose entries are already loaded is not fetched again.
        if (queue.IsPopulated)
            return;
        // Only ids for the current display provider are requested from the cache.
        var idsToLoad = queue.DomainQueue.GetAnimeIdsInQueue(_providerManager.DisplayProvider);
        if (idsToLoad.Count > 0)
        {
            var anime = await _globalCache.RetrieveEntryItemsAsync(idsToLoad).ConfigureAwait(false);
            // A queue with no ids skips the cache call and is populated with an empty list
            // instead.
            queue.PopulateQueueEntries(anime);
        }
        else
            queue.PopulateQueueEntries([]);
    }

    /// <inheritdoc />
    public async Task RemoveAnimeFromQueueAsync(AnimeDisplayModel anime, QueueDisplayModel queue)
    {
        // Runs on the caller's thread, unlike inserts, which go through the dispatcher.
        queue.RemoveQueueEntry(anime);
        await _repositoryManager.RetrieveQueueRepository().AddOrUpdateAsync(queue.DomainQueue).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task RemoveQueueAsync(QueueDisplayModel queue)
    {
        var result = await _dialogs.ShowConfirmationDialog("Delete Queue", $"Are you sure you want to delete {queue.DomainQueue.Name}?", _xamlRootHelper.XamlRoot).ConfigureAwait(false);
        // Declining the confirmation leaves both the repository and the collection unchanged.
        if (!result)
            return;
        var queueRepo = _repositoryManager.RetrieveQueueRepository();
        var deleteResult = await queueRepo.DeleteAsync(queue.DomainQueue.Id).ConfigureAwait(false);
        // The display model is removed only after the repository reports a successful delete.
        if (deleteResult)
        {
            DispatcherOperation(() => Queues.Remove(queue));
            _logger.Information("{QueueName} was removed from the queue collection", queue.DomainQueue.Name);
            // Entries of a loaded queue are handed back to the cache one id at a time; an unloaded
            // queue holds no entries to release.
            if (queue.IsPopulated)
                queue.QueueEntries.Select(x => x.Id).ToList().ForEach(_globalCache.EntryNoLongerUsed);
        }
    }

    /// <inheritdoc />
    public async Task RenameQueueAsync(QueueDisplayModel queue)
    {
        // The dialog starts with the current name filled in.
        var newName = await _dialogs.ShowTextInputDialogAsync("Enter the new name for the queue", queue.DomainQueue.Name, _xamlRootHelper.XamlRoot).ConfigureAwait(false);
        if (string.IsNullOrEmpty(newName))
        {
            await _dialogs.ShowMessageDialogAsync("Error", "The queue name cannot be empty", _xamlRootHelper.XamlRoot).ConfigureAwait(false);
            return;
        }
        // The queue being renamed is part of this check, so a change in case alone, such as
        // "backlog" to "Backlog", is refused as a duplicate.
        if (Queues.Any(x => x.DomainQueue.Name.Equals(newName, StringComparison.InvariantCultureIgnoreCase)))
        {
            await _dialogs.ShowMessageDialogAsync("Error", $"{newName} already exist, please choose a different name", _xamlRootHelper.XamlRoot).ConfigureAwait(false);
            return;
        }
        // The name is set before the move so the comparer sorts by the new name; the collection
        // move is queued, and the save follows without waiting for it.
        queue.DomainQueue.Name = newName;
        DispatcherOperation(() => Queues.MoveToSortedPosition(queue, (model, displayModel) => string.Compare(model.DomainQueue.Name, displayModel.DomainQueue.Name, StringComparison.CurrentCultureIgnoreCase)));
        await _repositoryManager.RetrieveQueueRepository().AddOrUpdateAsync(queue.DomainQueue).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task SaveQueueAsync(QueueDisplayModel queue)
    {
        await _repositoryManager.RetrieveQueueRepository().AddOrUpdateAsync(queue.DomainQueue).ConfigureAwait(false);
    }

    #region Helpers

    /// <summary>
    /// Queues the action on the UI dispatcher queue when one is available and returns without
    /// waiting; otherwise it runs the action at once on the calling thread.
    /// </summary>
    private void DispatcherOperation(Action actionToExecuteOnDispatcher)
    {
        if (_dispatcherQueueHelper.DispatchQueue != null)
        {
            _dispatcherQueueHelper.DispatchQueue.TryEnqueue(() =>
            {
                actionToExecuteOnDispatcher.Invoke();
            });
            return;
        }
        actionToExecuteOnDispatcher.Invoke();
    }

    /// <summary>
    /// Matches updated user data against each queue by the display provider's ids, updates the
    /// matching entries and recalculates stats only for queues that had a match.
    /// </summary>
    private void GlobalCacheOnUserDataBatchUpdated(object? sender, List<UserData> e)
    {
        var queueUpdatedList = Queues.Select(x => x.DomainQueue).ToList();
        foreach (var queue in queueUpdatedList)
        {
            var queueIds = queue.GetAnimeIdsInQueue(_providerManager.DisplayProvider);
            var entriesToUpdate = e.Where(x => queueIds.Contains(x.ProviderId)).ToList();
            if (entriesToUpdate.Count == 0)
                continue;
            foreach (var entry in entriesToUpdate)
                queue.QueueEntries.First(x => x.ProviderContainer[_providerManager.DisplayProvider].ProviderId == entry.ProviderId).UpdateEntry(entry, _providerManager.DisplayProvider);
            queue.CalculateQueueStats(_providerManager.DisplayProvider);
        }

        var queueRepo = _repositoryManager.RetrieveQueueRepository();
        // Every queue is saved in one background batch, including queues this batch did not
        // change.
        Task.Run(() => queueRepo.BatchAddOrUpdateAsync(Queues.Select(x => x.DomainQueue).ToList()));
    }

    private void GlobalCacheOnUserDataUpdated(object? sender, UserData e)
    {
        var animeId = e.ProviderId;
        var provider = e.Provider;
        // Uses the provider of the incoming user data instead of the display provider, and only
        // the first queue holding the anime is updated.
        var queue = Queues.FirstOrDefault(x => x.DomainQueue.GetAnimeIdsInQueue(provider).Contains(animeId));
        if (queue != null)
        {
            queue.DomainQueue.QueueEntries.First(x => x.ProviderContainer[provider].ProviderId == animeId).UpdateEntry(e, provider);
            queue.DomainQueue.CalculateQueueStats(provider);
            var queueRepo = _repositoryManager.RetrieveQueueRepository();
            Task.Run(() => queueRepo.AddOrUpdateAsync(queue.DomainQueue));
        }
    }

    /// <summary>
    /// Does no name validation; the display model is created and inserted only when the repository
    /// reports a successful save.
    /// </summary>
    private async Task HandleAddingOfNewQueueAsync(string queueName)
    {
        var queueRepo = _repositoryManager.RetrieveQueueRepository();
        var newQueue = new DomainQueueModel { Name = queueName };
        var result = await queueRepo.AddOrUpdateAsync(newQueue).ConfigureAwait(false);
        if (result)
        {
            var queueDisplayModel = new QueueDisplayModel(newQueue, _providerManager.DisplayProvider);
            queueDisplayModel.PropertyChanged += QueueDisplayModelOnPropertyChanged;
            // Inserted in sorted position using an ordinal name comparison.
            _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() => Queues.InsertSorted(queueDisplayModel, (model, displayModel) => string.Compare(model.DomainQueue.Name, displayModel.DomainQueue.Name, StringComparison.Ordinal)));
            
            _logger.Information("{QueueName} was added to the queue collection", queueName);
        }
    }

    /// <summary>
    /// async void because it is an event handler; any property change saves the whole domain queue.
    /// </summary>
    private async void QueueDisplayModelOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (sender is not QueueDisplayModel queue)
            return;
        await _repositoryManager.RetrieveQueueRepository().AddOrUpdateAsync(queue.DomainQueue).ConfigureAwait(false);
    }

    /// <summary>
    /// Unloads the entries of each loaded queue that is not being viewed and then releases their
    /// ids from the cache. Two idle queues holding 5 and 3 entries lead to 8 EntryNoLongerUsed
    /// calls.
    /// </summary>
    private void TimerOnElapsed(object? sender, System.Timers.ElapsedEventArgs e)
    {
        lock (_lock)
        {
            var animeIdsToInvalidate = new List<int>();
            foreach (var queue in Queues.Where(x => x is { IsPopulated: true, QueueBeingViewed: false }))
            {
                var queueAnimeIds = queue.QueueEntries.Select(x => x.Id).ToList();
                queue.ClearQueueEntries();
                animeIdsToInvalidate.AddRange(queueAnimeIds);
            }

            foreach (var id in animeIdsToInvalidate)
                _globalCache.EntryNoLongerUsed(id);
        }
    }

    #endregion
}
