/*
 * Drives one incremental synchronization run against the MisakaNetwork. It reads the last update
 * date, asks for ids changed since then, drops ids the local store already refreshed, fetches the
 * rest in batches and stores them, and only then advances and persists the date. Subclasses supply
 * the data-specific calls through the abstract members. SetFunctions must hand in the option
 * getter and the persist callback before DoBatchRetrievalAsync runs. Data content is fetched
 * completely and stored in one call; image content is stored in chunks as it arrives, optionally
 * on background tasks.
 */
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.BatchRetrieval;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Polly;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.BatchRetrieval.BaseClasses;

public abstract class BatchRetrieverBase<T> where T: class
{
    private readonly ILogger _logger;
    /// <summary>
    /// Saves the options after SetLastUpdateDate changed them; it is set only through SetFunctions.
    /// </summary>
    private Func<Task> _persistOptionsFunc;
    /// <summary>
    /// Returns the options object whose last-update fields subclasses read and write; it must be
    /// set before any retrieval starts.
    /// </summary>
    protected Func<BatchRetrievalOptions> GetOptionsFunc;

    protected BatchRetrieverBase(IApiManager apiManager,ILogger logger, IPerformanceManager performanceManager)
    {
        ApiManager = apiManager;
        _logger = logger;
        PerformanceManager = performanceManager;
    }

    protected IApiManager ApiManager { get; }

    public ContentType ContentType { get; protected init; }
    protected IPerformanceManager PerformanceManager { get; }

    protected abstract int GetBatchSize();
    protected abstract Task<(bool,List<T>?)> GetEntriesFromMisakaNetworkAsync(List<int> entryIds,int currentEntries,int totalEntries);
    protected abstract Task<List<int>?> GetIdsRequiringUpdateAsync(DateTime lastUpdate);
    protected abstract Task<List<int>?> GetIdsUpdatedAfterLastUpdateAsync(DateTime lastUpdate);
    protected abstract DateTime? GetLastUpdateDate();
    protected abstract void SetLastUpdateDate(DateTime updateDate);
    protected abstract Task<bool> StoreBatchEntriesAsync(List<T> entriesToStore);

    public async Task DoBatchRetrievalAsync()
    {
        // With no stored date the run starts from the first day of 2012, so the first run requests
        // every id changed since then.
        var lastCheck = GetLastUpdateDate() ?? new DateTime(2012, 1, 1, 0, 0, 0, DateTimeKind.Local);
        // Taken before any request, so the saved date marks the start of this run and changes made
        // during it are requested again next time.
        DateTime checkDate = DateTime.Now;
        var idsRequiringUpdate = await GetIdsRequiringUpdateAsync(lastCheck).ConfigureAwait(false);
        // A null list means the id request failed; returning here leaves the stored date
        // untouched.
        if (idsRequiringUpdate == null)
        {
            _logger.Warning("Could not retrieve Ids from MisakaNetwork. Batch update stopped.");
            return;
        }

        var alreadyUpdatedIds = await GetIdsUpdatedAfterLastUpdateAsync(lastCheck).ConfigureAwait(false);
        // Except also drops duplicate ids, e.g. requiring [1,2,2,3] with [2] already updated gives
        // [1,3].
        var idsToUpdate= idsRequiringUpdate.Except(alreadyUpdatedIds).ToList();
        _logger.Verbose("There are {IdsToUpdate} entries that require an update",idsToUpdate.Count);
        // Stays true when nothing needs updating, so an empty run still advances the date.
        var setLastUpdated = true;

        if (idsToUpdate.Count > 0)
        {
            // A failed batch or a failed store returns false, so the old date is kept and the same
            // ids are requested again on the next run.
            setLastUpdated=ContentType == ContentType.Data ? await HandleDataBatchRetrievalAsync(idsToUpdate).ConfigureAwait(false): await RetrieveImagesFromMisakaNetworkAsync(idsToUpdate).ConfigureAwait(false);
        }

        if (setLastUpdated)
        {
            SetLastUpdateDate(checkDate);
            await _persistOptionsFunc.Invoke().ConfigureAwait(false);
        }

        idsRequiringUpdate.Clear();
        alreadyUpdatedIds.Clear();
        idsToUpdate.Clear();
        _logger.Verbose("Completed batch retrieval");
    }

    /// <summary>
    /// Must be called before DoBatchRetrievalAsync; both delegates are used by it and by the
    /// subclass option accessors.
    /// </summary>
    public void SetFunctions(Func<Task> persistOptionsFunc, Func<BatchRetrievalOptions> getOptionsFunc)
    {
        _persistOptionsFunc = persistOptionsFunc;
        GetOptionsFunc = getOptionsFunc;
    }

    /// <summary>
    /// Entries from batches that succeeded are still stored when another batch failed, but the
    /// result is false then.
    /// </summary>
    private async Task<bool> HandleDataBatchRetrievalAsync(List<int> idsToUpdate)
    {
        var (retrievalSuccess, retrievedEntries) = await RetrieveEntriesFromMisakaNetworkAsync(idsToUpdate).ConfigureAwait(false);
        var storageResult = true;
        if (retrievedEntries?.Count > 0)
        {
            if (!await StoreBatchEntriesAsync(retrievedEntries).ConfigureAwait(false))
            {
                storageResult = false;
            }
        }

        return retrievalSuccess && storageResult;
    }

    private async Task<(bool, List<T>)> RetrieveEntriesFromMisakaNetworkAsync(List<int> idsToUpdate)
    {
        // Integer division plus one, e.g. 250 ids with batch size 100 give 3 batches of 100, 100
        // and 50 ids.
        var batches = (idsToUpdate.Count / GetBatchSize()) + 1;
        var totalSize = idsToUpdate.Count;
        var currentSize = 0;
        var resultEntries = new List<T>();
        var finalResult = true;

        for (int i = 0; i < batches; i++)
        {
            
            var batchedEntryIds = idsToUpdate.Skip(GetBatchSize() * i).Take(GetBatchSize()).ToList();
            // The running total goes into the request description: 100, 200, then 250 in that
            // example.
            currentSize += batchedEntryIds.Count;
            var (retrievalResult, retrievedEntries) = await GetEntriesFromMisakaNetworkAsync(batchedEntryIds, currentSize, totalSize).ConfigureAwait(false);
            if (!retrievalResult)
            {
                finalResult = false;
            }

            if (retrievedEntries != null)
            {
                resultEntries.AddRange(retrievedEntries);
            }
        }

        return (finalResult, resultEntries);
    }

    /// <summary>
    /// Stores images in chunks instead of holding all of them: after each batch the gathered
    /// entries are flushed once every id has been requested or once their count reaches
    /// RetrievedImageStorageSize. After finalResult turns false, later chunks are not stored.
    /// </summary>
    private async Task<bool> RetrieveImagesFromMisakaNetworkAsync(List<int> idsToUpdate)
    {
        var batches = (idsToUpdate.Count / GetBatchSize()) + 1;
        var totalSize = idsToUpdate.Count;
        var currentSize = 0;
        var resultEntries = new List<T>();
        var taskCollection = new List<Task>();
        var finalResult = true;

        for (int i = 0; i < batches; i++)
        {
            
            var batchedEntryIds = idsToUpdate.Skip(GetBatchSize() * i).Take(GetBatchSize()).ToList();
            // When the count is an exact multiple of the batch size the last batch is empty, e.g.
            // 200 ids with size 100 give 3 batches, and that batch is skipped.
            if (batchedEntryIds.Count==0)
            {
                continue;
            }
            currentSize += batchedEntryIds.Count;
            var (retrievalResult, retrievedEntries) = await GetEntriesFromMisakaNetworkAsync(batchedEntryIds, currentSize, totalSize).ConfigureAwait(false);
            if (retrievedEntries != null)
            {
                resultEntries.AddRange(retrievedEntries);
            }
            if (!retrievalResult)
            {
                finalResult = false;
            }

            if (resultEntries.Count > 0)
            {
                // E.g. with batch size 100 and storage size 300, entries are flushed after every
                // third batch and after the last one.
                if (currentSize == idsToUpdate.Count || resultEntries.Count >= PerformanceManager.RetrievedImageStorageSize)
                {
                    // A copy, so clearing resultEntries below does not touch the list a background
                    // store is still using.
                    var entriesToProcess = resultEntries.ToList();
                    if (PerformanceManager.PerformanceLevel == PerformanceLevels.Extreme)
                    {
                        // Captures the result so far; a background chunk is not stored if an
                        // earlier batch or store had already failed.
                        var currentResult = finalResult;
                        taskCollection.Add(Task.Run(async () =>
                        {
                            var processingResult = currentResult;
                            if (processingResult)
                            {
                                processingResult = await StoreBatchEntriesAsync(entriesToProcess).ConfigureAwait(false);
                            }

                            if (!processingResult)
                            {
                                finalResult = false;
                            }
                        }));
                    }
                    else
                    {
                        if (finalResult)
                        {
                            finalResult = await StoreBatchEntriesAsync(entriesToProcess).ConfigureAwait(false);
                        }
                    }

                    resultEntries.Clear();
                }

            }
        }

        // Blocks until every background store has finished, so their outcomes are reflected in the
        // returned result.
        Task.WaitAll(taskCollection.ToArray());
        return finalResult;
    }

}
