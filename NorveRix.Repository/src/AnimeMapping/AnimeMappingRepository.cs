/*
 * Stores and queries anime mapping rows, each tying a provider id to an AniDB id, with a new
 * HyperContext created and disposed inside every call. The batch write takes the base class
 * semaphore and groups the incoming models by provider id. It loads the matching rows in one query
 * and passes each group to MappingChanges, which was given CreateNewEntity and
 * PopulatePlaceholders, before calling SaveChangesAsync. The _addedPlaceholders list is state
 * shared between the batch write and PopulatePlaceholders, and it is only used while that
 * semaphore is held. Read methods run no-tracking queries and map rows to DomainAnimeMapping,
 * while the mark and remove methods load tracked rows and save them.
 */
using NorveRix.Database.AnimeMapping;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Repository.ExtensionMethods;
using NorveRix.Repository.Interfaces.AnimeMapping;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using NorveRix.Database.AniList;
using NorveRix.Database.Anidb;

namespace NorveRix.Repository.AnimeMapping;

/// <summary>
/// Registered as a singleton, so one instance and its _addedPlaceholders list serve every caller;
/// the batch write guards that list with the semaphore.
/// </summary>
[AutomaticContainerRegistration(typeof(IAnimeMappingRepository), ServiceReuse.Singleton)]
public sealed class AnimeMappingRepository : RepositoryBatchWithoutPlaceholderBase<AnimeMappingStorageModel, DomainAnimeMapping>, IAnimeMappingRepository
{
    public AnimeMappingRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager, ILogger logger) : base(hyperContextFactory, performanceManager, logger, DataProviders.Anidb, DataTypes.Mapping)
    {
    }
    /// <summary>
    /// Holds placeholder anime added to the current context but not yet saved. AnyAsync queries the
    /// database and does not see these pending rows, so this list stops the same placeholder from
    /// being added twice in one batch.
    /// </summary>
    private readonly List<DomainAnime> _addedPlaceholders = [];

    /// <summary>
    /// Batch adds or updates the DomainAnimeMapping models
    /// </summary>
    /// <param name="models">A list of models to be stored</param>
    /// <returns>True if it is successfull, false if something went wrong</returns>
    public override async Task<bool> BatchAddOrUpdateAsync(IList<DomainAnimeMapping> models)
    {
        // Declared outside the try so the finally block can dispose the context and release the
        // semaphore only if they were actually acquired.
        HyperContext? context = null;
        var semaphoreAcquired = false;
        try
        {

            // An empty list throws here, and the catch turns that into a logged error and a false
            // result.
            var provider = models[0].Provider;
            // All models must share one provider, because the ids are resolved against that single
            // provider below; a mixed list returns false through the catch.
            if (models.Any(x => x.Provider != provider))
            {
                throw new InvalidOperationException("There are multiple providers in the collection, cannot store DomainAnimeMapping models");
            }

            //Wait for the semaphore to be 0 again before getting the semaphore
            //This prevents a deadlock when multiple calls are being done
            await AddOrUpdateSemaphore.WaitAsync().ConfigureAwait(false);
            // Set only after the wait completes, so a failure before this point never releases a
            // semaphore this call does not hold.
            semaphoreAcquired = true;
            // Clears placeholders left by an earlier batch, so the existence checks start fresh
            // for this batch.
            _addedPlaceholders.Clear();
            context = HyperContextFactory.CreateHyperContext();

            //Get a list of all provider ids and disable the change tracker
            context.ChangeTracker.AutoDetectChangesEnabled = false;
            // Models with the same ProviderId are handled together. For example, three models with
            // ProviderId 10 and one with ProviderId 20 give two groups.
            var groupedProviderIds = models.GroupBy(x => x.ProviderId).ToList();
            // Deferred sequence of the distinct provider ids; it is turned into a list once for
            // the single database query below.
            var modelIds = groupedProviderIds.Select(x => x.Key);

            //The existing entities will be retrieved using them
            var allEntities = await GetMainTableUpdateQueryable(context)
                .GetEntriesForAppropriateProviderIds(modelIds.ToList(), provider)
                .ToListAsync().ConfigureAwait(false);

            //The changes will be calculated and updated using the entity type used by the repository and the performance manager
            var databaseChanges = new MappingChanges(context, PerformanceManager, CreateNewEntity, PopulatePlaceholders);

            // Each group is compared only with rows already loaded in allEntities, so no query
            // runs for each id.
            foreach (var modelGroup in groupedProviderIds)
            {
                var id = modelGroup.Key;
                Logger.Verbose("Updating {Provider} {DataType} with Id {ProviderId}", provider, DataTypes.Mapping, id);

                // Filters the preloaded rows in memory down to those belonging to this provider
                // id.
                var existingEntities = allEntities
                    .GetEntriesForAppropriateProviderIs(id, provider)
                    .ToList();

                // MappingChanges compares the group's models with the existing rows, using the
                // CreateNewEntity and PopulatePlaceholders callbacks it was constructed with.
                await databaseChanges.UpdateMappingEntriesAsync(modelGroup.ToList(), existingEntities).ConfigureAwait(false);
            }

            //Save the calculated changes to the database
            context.ChangeTracker.DetectChanges();
            // Automatic change detection was turned off, so the DetectChanges call just before
            // this is what makes property edits on loaded rows visible to this save.
            await context.SaveChangesAsync().ConfigureAwait(false);

            //Handle any post-database update operations like linking the statistics to any newly-added streams
            await databaseChanges.HandleDatabaseBatchUpdateAsync(models).ConfigureAwait(false);

            // Reached only after both the save and the post-update handling succeed.
            return true;
        }
        catch (Exception ex)
        {
            // Every failure, including the empty and mixed-provider checks, becomes a false result
            // instead of an exception. If HandleDatabaseBatchUpdateAsync fails, the data saved
            // above stays saved even though false is returned.
            Logger.Error(ex, "An error occurred while batch adding/updating the anime mappings");
            return false;
        }
        finally
        {
            // The list is cleared only while this call holds the semaphore, because another batch
            // could otherwise be using it.
            if (semaphoreAcquired)
            {
                _addedPlaceholders.Clear();
            }
            if (context is not null)
            {
                // Disposed before the semaphore is released below, so a waiting batch only starts
                // after this context is gone.
                await context.DisposeAsync();
            }

            if (semaphoreAcquired)
            {
                AddOrUpdateSemaphore.Release();
            }
        }
    }

    /// <summary>
    /// Retrieves all ids given a provider id and a data type
    /// This method is intended for internal use only as it does a lot of iteration.
    /// Only use this method for small collections and not in a loop
    /// </summary>
    /// <param name="providerIds">The ids of the provider</param>
    /// <param name="provider">The provider of the id</param>
    /// <returns>A list of ProviderId collections that contain all ids belonging to that provider and data type</returns>
    public async Task<Dictionary<int, List<int>>> BatchRetrieveMappingIdsAsync(List<int> providerIds, DataProviders provider)
    {
        // Unlike the batch write, this method has no catch, so query errors reach the caller.
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            //Get a list of pre-existing entities
            var entries = await GetMainTableQueryable(context.AnimeMappingStorage)
                .AsNoTracking()
                .GetEntriesForAppropriateProviderIds(providerIds, provider)
                .Select(x => new
                {
                    ProviderId = x.GetProviderId(provider),
                    x.Id
                }).ToListAsync().ConfigureAwait(false);

            // The result is keyed by provider id, with row Ids as the values. For example, rows
            // with Ids 100 and 101 for provider id 5 give {5: [100, 101]}, and requested ids with
            // no rows get no key.
            var entryGroups = entries
                .GroupBy(x => x.ProviderId);

            return entryGroups.ToDictionary(
                entryGroup => entryGroup.Key,
                entryGroup => entryGroup.Select(x => x.Id).ToList());
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Returns the row Ids stored for one provider id, or an empty list if there are none.
    /// </summary>
    public async Task<List<int>> GetMappingIdsForAnimeAsync(int providerId, DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            return await GetMainStorageTable(context)
                .AsNoTracking()
                .GetEntriesForAppropriateProvider(providerId, provider)
                .Select(x => x.Id)
                .ToListAsync().ConfigureAwait(false);
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// The Contains call becomes an IN filter on the AniDB id.
    /// </summary>
    public async Task<Dictionary<int, List<DomainAnimeMapping>>> GetMappingsForMultipleAnidbIdsAsync(List<int> anidbIds)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            var entries = await GetMainStorageTable(context)
                .AsNoTracking()
                .Where(x => anidbIds.Contains(x.AniDbId))
                .ToListAsync().ConfigureAwait(false);

            // Grouping means that AniDB ids without rows get no key. For example, the input [1, 2]
            // with rows only for 1 gives a single entry, keyed 1.
            var entryGroups = entries.GroupBy(x => x.AniDbId);

            return entryGroups.ToDictionary(
                entryGroup => entryGroup.Key,
                entryGroup => entryGroup
                    .Select(x => x.GetReadmodel())
                    .ToList());
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Returns the provider-specific id of each row for this provider still marked as
    /// unsynchronized. Distinct collapses anime that have several such rows into one id.
    /// </summary>
    public async Task<List<int>> GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            return await GetMainStorageTable(context)
                .AsNoTracking()
                .Where(x => !x.MappingsSynchronized && x.Provider == provider)
                .SelectCorrectProviderId(provider)
                .Distinct()
                .ToListAsync().ConfigureAwait(false);
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// The comparison is strictly later than dateToCheck, so a row updated exactly at that moment
    /// is left out.
    /// </summary>
    public async Task<List<int>> GetProviderIdsUpdatedAfterLastUpdateAsync(DateTime dateToCheck, DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            return await GetMainStorageTable(context)
                .AsNoTracking()
                .Where(x => x.LastUpdate > dateToCheck && x.Provider == provider)
                .SelectCorrectProviderId(provider)
                .Distinct()
                .ToListAsync().ConfigureAwait(false);
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Matches on the AniDB id across all providers and returns the rows as domain models.
    /// </summary>
    public async Task<ICollection<DomainAnimeMapping>> GetShowsThatContainAnidbMappingAsync(int anidbId)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            var entries = await GetMainStorageTable(context)
                .AsNoTracking()
                .Where(x => x.AniDbId == anidbId)
                .ToListAsync().ConfigureAwait(false);

            return entries
                .Select(x => x.GetReadmodel())
                .ToList();
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Narrows the AniDB match to one episode type and one provider.
    /// </summary>
    public async Task<List<DomainAnimeMapping>> GetShowsThatContainAnidbMappingAsync(int anidbId, string anidbEpisodeType, DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            var entries = await GetMainStorageTable(context)
                .AsNoTracking()
                .Where(x => x.AniDbId == anidbId && x.AnidbEpisodeType == anidbEpisodeType && x.Provider == provider)
                .ToListAsync().ConfigureAwait(false);

            return entries
                .Select(x => x.GetReadmodel())
                .ToList();
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Rows are loaded without AsNoTracking, so the context tracks them and SaveChangesAsync writes
    /// the changed flag.
    /// </summary>
    public async Task MarkMappingEntriesAsSynchronizedAsync(List<int> providerIds, DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            //Get a list of pre-existing entities
            var entries = await GetMainStorageTable(context)
                .GetEntriesForAppropriateProviderIds(providerIds, provider)
                .ToListAsync().ConfigureAwait(false);

            foreach (var entry in entries)
            {
                entry.MappingsSynchronized = true;
            }

            await context.SaveChangesAsync().ConfigureAwait(false);
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Does the same as the list version, for a single provider id.
    /// </summary>
    public async Task MarkMappingEntryAsSynchronizedAsync(int providerId, DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            //Get a list of pre-existing entities
            var entries = await GetMainStorageTable(context)
                .GetEntriesForAppropriateProvider(providerId, provider)
                .ToListAsync().ConfigureAwait(false);

            foreach (var entry in entries)
            {
                entry.MappingsSynchronized = true;
            }

            await context.SaveChangesAsync().ConfigureAwait(false);
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Deletes every row for the provider id. If no rows match, the save has nothing to write.
    /// </summary>
    public async Task RemoveAllMappingForProviderAsync(int providerId, DataProviders provider)
    {
        HyperContext? context = null;
        try
        {
            context = HyperContextFactory.CreateHyperContext();

            //Get a list of pre-existing entities
            var entries = await GetMainStorageTable(context)
                .GetEntriesForAppropriateProvider(providerId, provider)
                .ToListAsync().ConfigureAwait(false);

            //Remove all the entries found
            GetMainStorageTable(context)
                .RemoveRange(entries);

            await context.SaveChangesAsync().ConfigureAwait(false);
        }
        finally
        {
            if (context is not null)
            {
                await context.DisposeAsync();
            }
        }
    }

    /// <summary>
    /// Builds a new storage row from the domain model; it is handed to MappingChanges in the batch
    /// write.
    /// </summary>
    protected override AnimeMappingStorageModel CreateNewEntity(DomainAnimeMapping model)
    {
        return new AnimeMappingStorageModel(model);
    }

    protected override DbSet<AnimeMappingStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.AnimeMappingStorage;
    }

    /// <summary>
    /// Returns the whole set with no filter or includes; the read methods add their own filters.
    /// </summary>
    protected override IQueryable<AnimeMappingStorageModel> GetMainTableQueryable(DbSet<AnimeMappingStorageModel> dbSet)
    {
        return dbSet.AsQueryable();
    }
    
    /// <summary>
    /// Gives the tracked query the batch write uses to load the rows it will update.
    /// </summary>
    protected override IQueryable<AnimeMappingStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        return context.AnimeMappingStorage.AsQueryable();
    }

    /// <summary>
    /// Makes sure the anime rows a mapping points to exist by adding placeholder anime. It checks
    /// _addedPlaceholders first and the database second. For example, two models with AnidbId 42
    /// and no stored row 42: the first adds a placeholder, and the second finds it in the list and
    /// skips.
    /// </summary>
    protected override async Task PopulatePlaceholders(HyperContext context, DomainAnimeMapping model, AnimeMappingStorageModel databaseEntity)
    {
        //Populate the anidb id
        if (model.AnidbId is not null
            && !_addedPlaceholders.Exists(x => x.Id == model.AnidbId && x.Provider == DataProviders.Anidb)
            && !await context.AnidbAnimeStorage.AnyAsync(x => x.Id == model.AnidbId).ConfigureAwait(false))
        {
            // The placeholder carries only provider, id and IsPlaceholder set to true.
            var anidbPlaceholder = new DomainAnime { Provider = DataProviders.Anidb, Id = model.AnidbId.Value, IsPlaceholder = true };
            var anidbAnime = new AnidbAnimeStorageModel(anidbPlaceholder);
            await context.AnidbAnimeStorage.AddAsync(anidbAnime).ConfigureAwait(false);
            _addedPlaceholders.Add(anidbPlaceholder);
        }

        //Populate the provider id
        if (model.Provider == DataProviders.AniList 
            && !_addedPlaceholders.Exists(x => x.Id == model.ProviderId && x.Provider == DataProviders.AniList) 
            && !await context.AniListAnimeStorage.AnyAsync(x => x.Id == model.ProviderId).ConfigureAwait(false))
        {
            // Here the mapping's own ProviderId is used as the AniList anime id.
            var anidbPlaceholder = new DomainAnime { Provider = DataProviders.AniList, Id = model.ProviderId, IsPlaceholder = true };
            var anidbAnime = new AniListAnimeStorageModel(anidbPlaceholder);
            await context.AniListAnimeStorage.AddAsync(anidbAnime).ConfigureAwait(false);
            // Recorded so that later models in this batch with the same AniList id skip the
            // database check.
            _addedPlaceholders.Add(anidbPlaceholder);
        }
    }
}
