/*
 * Reads and deletes user watch sessions through an Entity Framework Core context, and maps each
 * stored session to its read model with GetReadmodel. Every public method opens its own
 * short-lived HyperContext from the factory and disposes it before returning, so no context is
 * shared between calls. Reads use AsNoTracking, and where grouping or counting is needed it runs
 * in memory after the query. Clearing all sessions takes two steps in two separate contexts: first
 * the links from watch entries are detached, then the sessions are bulk-deleted.
 */
using Serilog;
using NorveRix.Repository.Interfaces.WatchHistory;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Database.Interfaces;
using NorveRix.Database.Context;
using NorveRix.Database.User.WatchHistory;
using NorveRix.Models.User.WatchHistory;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using Microsoft.EntityFrameworkCore;
using N.EntityFrameworkCore.Extensions;
using NorveRix.Database.User.Data;
using NorveRix.Database.ProviderBase;

namespace NorveRix.Repository.WatchHistory;

[AutomaticContainerRegistration(typeof(IWatchSessionRepository), ServiceReuse.Singleton)]
public class WatchSessionRepository : RepositoryBatchWithoutPlaceholderBase<UserWatchSessionStorageModel, UserWatchSessionModel>,
    IWatchSessionRepository
{
    /// <summary>
    /// The base class gets a logger scoped to this class, plus the User provider and WatchSession
    /// data type that this repository is bound to.
    /// </summary>
    public WatchSessionRepository(IHyperContextFactory hyperContextFactory, ILogger logger,
        IPerformanceManager performanceManager) : base(hyperContextFactory, performanceManager,
        logger.ForContext<WatchSessionRepository>(), DataProviders.User, DataTypes.WatchSession)
    {
    }

    public async Task<bool> DeleteAllWatchSessionsAsync()
    {
        // This first context sets WatchSessionId to null on every watch entry that has one and
        // saves those changes. Only after that are sessions removed, so no entry is left pointing
        // at a deleted session.
        await using (HyperContext deleteContext = HyperContextFactory.CreateHyperContext())
        {
            // Set WatchSessionId to null in all foreign references
            List<UserWatchEntryStorageModel> entries = await deleteContext.UserWatchEntryStorage
                .Where(x => x.WatchSessionId != null)
                .ToListAsync()
                .ConfigureAwait(false);
        
            entries
                .ForEach(x => x.WatchSessionId = null);
        
            await deleteContext.SaveChangesAsync()
                .ConfigureAwait(false);
        }
        
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            // The sessions are loaded untracked because they are only handed to BulkDeleteAsync
            // and are never modified.
            List<UserWatchSessionStorageModel> sessionsToDelete = await context.UserWatchSessionStorage
                .AsNoTracking()
                .ToListAsync()
                .ConfigureAwait(false);

            // Skip if no sessions found
            if (sessionsToDelete.Count == 0)
                return true;

            int deleted = await context.BulkDeleteAsync(sessionsToDelete)
                .ConfigureAwait(false);

            // This returns true only when the bulk delete removed exactly as many rows as were
            // loaded. For example, 5 loaded and 4 deleted gives false, while an empty table
            // already returned true above.
            return deleted == sessionsToDelete.Count;
        }
    }

    public async Task<Dictionary<int, int>> GetCompletedWatchSessionsPerAnimeAsync(DataProviders provider)
    {
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            // Only ProviderIds are fetched; grouping and counting then run in memory. Each
            // Completed session counts once for its anime. For example, two completed sessions for
            // anime 7 and one for anime 9 give {7: 2, 9: 1}. Anime with no completed sessions get
            // no key.
            IEnumerable<IGrouping<int, int>> providerIds = (await GetMainStorageTable(context)
                    .AsNoTracking()
                    .Include(x => x.UserData)
                    .Where(x => x.UserData.Provider == provider && x.WatchStatus == WatchStatus.Completed)
                    .Select(x => x.UserData.ProviderId)
                    .ToListAsync().ConfigureAwait(false))
                .GroupBy(x => x);

            return providerIds
                .ToDictionary(x => x.Key, x => x.Count());
        }
    }

    public async Task<List<int>> GetProviderAnimeIdsWithoutSessionAsync(DataProviders provider)
    {
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            // This selects user data rows for the provider that have zero watch sessions and a
            // current status of Completed or Watching. Rows with any other status are excluded
            // even if they have no sessions.
            return await context.UserDataStorage
                .AsNoTracking()
                .Where(x => x.Provider == provider && x.WatchSessions.Count == 0 && (x.CurrentWatchStatus == WatchStatus.Completed || x.CurrentWatchStatus == WatchStatus.Watching))
                .Select(x => x.ProviderId)
                .ToListAsync().ConfigureAwait(false);
        }
    }

    public async Task<(int? WatchSessionId, int? ProviderAnimeId)> GetWatchSessionForWatchEntryAsync(
        int watchEntryId)
    {
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            // The first session whose entries contain the given entry id is returned together with
            // its user data, so that ProviderId can be read.
            UserWatchSessionStorageModel? watchSession =
                await GetMainStorageTable(context)
                    .AsNoTracking()
                    .Include(x => x.UserData)
                    .FirstOrDefaultAsync(x => x.WatchEntries.Any(z => z.Id == watchEntryId))
                    .ConfigureAwait(false);

            // When no session holds the entry, both tuple values are null.
            return (watchSession?.Id, watchSession?.UserData.ProviderId);
        }
    }

    public async Task<List<UserWatchSessionModel>> GetWatchSessionsForAnimeAsync(int animeId,
        DataProviders provider)
    {
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            List<UserWatchSessionStorageModel> watchSessions = await GetMainStorageTable(context)
                .AsNoTracking()
                .Include(x => x.UserData)
                .Where(x => x.UserData.Provider == provider && x.UserData.ProviderId == animeId)
                .ToListAsync().ConfigureAwait(false);

            return watchSessions
                .Select(x => x.GetReadmodel())
                .ToList();
        }
    }

    public async Task<Dictionary<int, List<UserWatchSessionModel>>> GetWatchSessionsForAnimeAsync(
        List<int> animeIds, DataProviders provider)
    {
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            // The query loads all matching sessions in one round trip and groups them by
            // ProviderId in memory.
            List<IGrouping<int, UserWatchSessionStorageModel>> watchSessions = (await GetMainStorageTable(context)
                    .AsNoTracking()
                    .Include(x => x.UserData)
                    .Where(x => x.UserData.Provider == provider && animeIds.Contains(x.UserData.ProviderId))
                    .ToListAsync()
                    .ConfigureAwait(false))
                .GroupBy(x => x.UserData.ProviderId)
                .ToList();

            Dictionary<int, List<UserWatchSessionModel>> superGroup = new Dictionary<int, List<UserWatchSessionModel>>();

            // The loop walks the requested ids rather than the groups, so every requested id gets
            // a key, with an empty list when it has no sessions. A repeated id in animeIds makes
            // Dictionary.Add throw ArgumentException.
            foreach (int animeId in animeIds)
            {
                List<UserWatchSessionModel> items = watchSessions.Find(x => x.Key == animeId)
                                                        ?.Select(x => x.GetReadmodel())
                                                        .ToList() ?? [];
                
                superGroup.Add(animeId, items);
            }

            return superGroup;
        }
    }

    /// <summary>
    /// The base class uses this to turn a read model into a new storage entity when adding.
    /// </summary>
    protected override UserWatchSessionStorageModel CreateNewEntity(UserWatchSessionModel model) =>
        new UserWatchSessionStorageModel(model);

    protected override DbSet<UserWatchSessionStorageModel> GetMainStorageTable(HyperContext context) =>
        context.UserWatchSessionStorage;

    protected override IQueryable<UserWatchSessionStorageModel> GetMainTableQueryable(
        DbSet<UserWatchSessionStorageModel> dbSet) =>
        dbSet.AsQueryable();

    protected override IQueryable<UserWatchSessionStorageModel> GetMainTableUpdateQueryable(HyperContext context) =>
        context.UserWatchSessionStorage.AsQueryable();

    protected override async Task UpdatedIdsForBatchAddedItemsAsync(List<UserWatchSessionModel> addedEntries)
    {
        // These are the UniqueCreationIdentifier values of the models just batch-added, used to
        // find the Ids the database assigned to them.
        List<Guid> identifiers = addedEntries.Select(x => x.UniqueCreationIdentifier).ToList();
        
        await using (HyperContext context = HyperContextFactory.CreateHyperContext())
        {
            // Only identifier and Id pairs are projected, so no full entities are loaded.
            var entries = await GetMainStorageTable(context)
                .Where(x => identifiers.Contains(x.UniqueCreationIdentifier))
                .Select(x => new { x.UniqueCreationIdentifier, x.Id })
                .ToListAsync().ConfigureAwait(false);
            
            // Each added model receives the Id of the stored row with its identifier. First throws
            // InvalidOperationException if any identifier was not found in the table.
            addedEntries.ForEach(x => x.Id = entries.First(z => z.UniqueCreationIdentifier == x.UniqueCreationIdentifier).Id);
        }
    }
}
