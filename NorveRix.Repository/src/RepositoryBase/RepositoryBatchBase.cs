/*
 * Generic base for repositories that save provider models in bulk and read them back by Id. The
 * batch add-or-update method splits the incoming models into those that already have a stored row
 * and those that don't. It updates or creates entities in parallel and writes them with one bulk
 * insert and one bulk update. When placeholder generation is on, a second context reloads the
 * stored rows and passes each one, with its model, to the subclass's preload, populate,
 * additional-data and unload hooks, then saves. Calls to the batch method are serialized by a
 * semaphore from the base class.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using N.EntityFrameworkCore.Extensions;
using Serilog;
using System.Collections.Concurrent;

namespace NorveRix.Repository.RepositoryBase;

public abstract class RepositoryBatchBase<T, TX> : RepositoryBase<T, TX> where T : class, IProviderStorageModel<TX> where TX : class, IProviderEntity
{
    protected readonly IPerformanceManager PerformanceManager;
    /// <summary>
    /// Set to true by the constructor; when false, the whole second pass in the batch method is
    /// skipped, including the preload, populate and unload hooks and the final save.
    /// </summary>
    protected bool GeneratePlaceholders;

    protected RepositoryBatchBase(IHyperContextFactory hyperContextFactory,
                                  IPerformanceManager performanceManager,
                                  ILogger logger,
                                  DataProviders provider,
                                  DataTypes dataType)
        : base(hyperContextFactory, logger, provider, dataType)
    {
        PerformanceManager = performanceManager;
        GeneratePlaceholders = true;
    }

    #region Add or Update

    public virtual async Task<bool> BatchAddOrUpdateAsync(IList<TX> models)
    {
        // The semaphore is held for the whole batch and released in the finally block, so
        // concurrent batches run one at a time and a failed batch still frees it.
        await AddOrUpdateSemaphore.WaitAsync();

        try
        {
            var modelIds = models.Select(x => x.Id);

            await using (var context = HyperContextFactory.CreateHyperContext())
            {
                var existingDatabaseEntries = await GetExistingDatabaseEntriesAsync(context, models).ConfigureAwait(false);

                var updatedEntries = new ConcurrentBag<T>();

                // Each stored entry is updated by a single worker, and the results go into a
                // ConcurrentBag because several threads add to it at once. If no model shares an
                // entry's Id, the default matching throws, and the catch below turns that into a
                // false result.
                Parallel.ForEach(existingDatabaseEntries, PerformanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None), entry =>
                {
                    Logger.Verbose("Updating {Provider} {DataType} with Id {AnidbId}", Provider, DataType, entry.Id);

                    var matchingModel = GetMatchingModel(models, entry);
                    entry.Update(matchingModel);
                    updatedEntries.Add(entry);
                });

                // For example, with model Ids 1, 2 and 3 and a stored row only for 2, this yields
                // the models with Ids 1 and 3.
                var modelsToAdd = GetModelsToAdd(models, existingDatabaseEntries);

                var entriesToAdd = new ConcurrentBag<T>();
                var addedModels = new ConcurrentBag<TX>();

                Parallel.ForEach(modelsToAdd, PerformanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None), model =>
                {
                    Logger.Verbose("Adding {Provider} {DataType} with Id {AnidbId} to the database", Provider, DataType, model.Id);

                    var entry = CreateNewEntity(model);

                    entriesToAdd.Add(entry);
                    addedModels.Add(model);
                });

                // The subclass's placeholder generation runs on the same context before the bulk
                // writes.
                await BatchGeneratePlaceholdersAsync(context, models).ConfigureAwait(false);

                if (!entriesToAdd.IsEmpty)
                {
                    await context.BulkInsertAsync(entriesToAdd).ConfigureAwait(false);

                    // The hook receives only the models that were newly inserted; the default does
                    // nothing.
                    await UpdatedIdsForBatchAddedItemsAsync(addedModels.ToList()).ConfigureAwait(false);
                }

                if (!updatedEntries.IsEmpty)
                {
                    await context.BulkUpdateAsync(updatedEntries).ConfigureAwait(false);
                }

                entriesToAdd.Clear();
                updatedEntries.Clear();
            }

            // A fresh context is used, so the reload below also sees the rows that the bulk insert
            // just added.
            if (GeneratePlaceholders)
            {
                await using var context = HyperContextFactory.CreateHyperContext();

                var existingDatabasePlaceholderEntries = await GetMainTableUpdateQueryable(context)
                                                              .Where(x => modelIds.Contains(x.Id))
                                                              .ToListAsync().ConfigureAwait(false);

                await PreloadPlaceholderDataAsync(context, models);

                if (existingDatabasePlaceholderEntries.Count > 0)
                {
                    // Models without a stored row are skipped. Find scans the loaded list once per
                    // model.
                    foreach (var model in models)
                    {
                        var entry = existingDatabasePlaceholderEntries.Find(x => x.Id == model.Id);

                        if (entry != null)
                        {
                            await PopulatePlaceholders(context, model, entry).ConfigureAwait(false);

                            await AddOrUpdateAdditionalDataAsync(context, model, entry);
                        }
                    }
                }

                await UnloadPlaceholderDataAsync();

                // This persists the changes that the populate and additional-data hooks made on
                // this context.
                await context.SaveChangesAsync().ConfigureAwait(false);
            }

            return true;
        }
        catch (Exception e)
        {
            // Any exception is logged and reported to the caller as false instead of being
            // rethrown.
            Logger.Error(e, "An error occurred while batch adding/updating the {Provider} {DataType}", Provider, DataType);

            return false;
        }
        finally
        {
            AddOrUpdateSemaphore.Release();
        }
    }

    protected abstract Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<TX> models);
    protected abstract Task PreloadPlaceholderDataAsync(HyperContext context, IList<TX> models);

    /// <summary>
    /// By default, this loads the stored rows whose Id appears among the models, using the update
    /// queryable; Entity Framework turns the Contains filter into a set-membership condition.
    /// </summary>
    protected virtual async Task<List<T>> GetExistingDatabaseEntriesAsync(HyperContext context, IEnumerable<TX> models)
    {
        var modelIds = models.Select(x => x.Id);

        var existingDatabaseEntries = await GetMainTableUpdateQueryable(context)
                                            .Where(x => modelIds.Contains(x.Id))
                                            .ToListAsync().ConfigureAwait(false);
        return existingDatabaseEntries;
    }

    /// <summary>
    /// First throws when no model has the entry's Id, and picks the earliest one when several do.
    /// </summary>
    protected virtual TX GetMatchingModel(IEnumerable<TX> models, T entry) => models.First(x => x.Id == entry.Id);

    protected virtual IEnumerable<TX> GetModelsToAdd(IEnumerable<TX> models, IEnumerable<T> existingDatabaseEntries)
    {
        // The existing Ids are re-enumerated for each model checked, and the result is lazy, so it
        // is evaluated when enumerated.
        var existingIds = existingDatabaseEntries.Select(x => x.Id);

        return models.Where(x => !existingIds.Contains(x.Id));
    }

    protected virtual Task UpdatedIdsForBatchAddedItemsAsync(List<TX> addedEntries) => Task.CompletedTask;
    protected abstract Task UnloadPlaceholderDataAsync();

    #endregion

    #region Retrieval

    /// <summary>
    /// The query runs as Parallel.ForEach enumerates it. ForEach blocks until every row is
    /// converted, so the context is still open during that time. The result order doesn't follow
    /// the database or the given Ids.
    /// </summary>
    public async Task<IEnumerable<TX>> GetBatchAsync(IEnumerable<int> ids)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        var mainStorageTable = GetMainStorageTable(context);

        var entries = GetMainTableQueryable(mainStorageTable).AsNoTracking()
                                                             .Where(x => ids.Contains(x.Id));

        var resultBag = new ConcurrentBag<TX>();

        Parallel.ForEach(entries, PerformanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None), entry =>
        {
            resultBag.Add(entry.GetReadmodel());
        });

        return resultBag;
    }

    #endregion

    #region Last update

    /// <summary>
    /// The comparison is strict, so rows whose LastUpdate equals the given date are excluded.
    /// </summary>
    public async Task<List<int>> GetIdsUpdatedAfterAsync(DateTime dateToCheck)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        var mainStorageTable = GetMainStorageTable(context);

        var results = await GetMainTableQueryable(mainStorageTable).AsNoTracking()
                                                                   .Where(x => x.LastUpdate > dateToCheck)
                                                                   .Select(x => x.Id)
                                                                   .ToListAsync().ConfigureAwait(false);

        return results;
    }

    #endregion
}
