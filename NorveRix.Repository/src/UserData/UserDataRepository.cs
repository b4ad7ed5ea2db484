/*
 * Reads and creates per-anime user data rows in the UserDataStorage table, each keyed by a
 * provider id together with a data provider. Every public method opens its own context from the
 * factory, runs no-tracking queries and disposes the context when it returns. The two
 * GetUserDataForAnimeAsync overloads act as get-or-create: rows that are not found are built as
 * new UserData for the given provider and saved through the base class add methods, and the list
 * overload then reads them back. The protected overrides supply the table, queryables and entity
 * conversion that the base class works with.
 */
namespace NorveRix.Repository.UserData;

using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Data;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

/// <summary>
/// Registered with singleton lifetime, so the one instance serves all callers and creates a fresh
/// context inside each method rather than holding one.
/// </summary>
[AutomaticContainerRegistration(typeof(IUserDataRepository), ServiceReuse.Singleton)]
public sealed class UserDataRepository : RepositoryBatchWithoutPlaceholderBase<UserDataStorageModel, UserData>, IUserDataRepository
{
    /// <inheritdoc />
    public UserDataRepository(IHyperContextFactory hyperContextFactory,
                              ILogger logger,
                              IPerformanceManager performanceManager)
        : base(hyperContextFactory, performanceManager, logger.ForContext<UserDataRepository>(),
               DataProviders.User, DataTypes.User)
    { }

    /// <inheritdoc />
    public async Task<List<int>> GetAnimeIdsForWatchStateAsync(WatchStatus watchStatus)
    {
        var context = HyperContextFactory.CreateHyperContext();

        // The await using disposes the context when the method exits, including when the query
        // throws.
        await using var _ = context.ConfigureAwait(false);

        // Distinct runs in the database, and Except also removes duplicates in memory; for
        // example, ids [5, 0, 5, 7] become [5, 0, 7] and then [5, 7].
        var data = await GetMainStorageTable(context)
                      .AsNoTracking()
                      .Where(x => x.CurrentWatchStatus == watchStatus)
                      .Select(x => x.ProviderId)
                      .Distinct()
                      .ToListAsync()
                      .ConfigureAwait(false);

        // exclude the root anime
        return data.Except([0]).ToList();
    }

    /// <inheritdoc />
    public async Task<int?> GetProviderIdForUserDataAsync(int userDataId)
    {
        var context = HyperContextFactory.CreateHyperContext();

        await using var _ = context.ConfigureAwait(false);

        var data = await GetMainStorageTable(context)
                      .AsNoTracking()
                      .FirstOrDefaultAsync(x => x.Id == userDataId)
                      .ConfigureAwait(false);

        // Returns null when no row has this Id.
        return data?.ProviderId;
    }

    /// <inheritdoc />
    public async Task<List<int>> GetProviderIdsForAnimeWithMissingEpisodesAsync()
    {
        var context = HyperContextFactory.CreateHyperContext();

        await using var _ = context.ConfigureAwait(false);

        // No provider filter and no Distinct here, so a ProviderId that matches in several rows is
        // returned once per row.
        return await GetMainStorageTable(context)
                    .AsNoTracking()
                    .Where(x => x.EpisodesInCollection > 0 &&
                                x.FileStatus == FileState.Missing)
                    .Select(x => x.ProviderId)
                    .ToListAsync()
                    .ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task<List<UserData>> GetUserDataForAnimeAsync(List<int>       providerIds,
                                                               DataProviders provider)
    {
        var context = HyperContextFactory.CreateHyperContext();

        await using var _ = context.ConfigureAwait(false);

        // Example: with providerIds [1, 2, 3] and stored rows for 1 and 3 under this provider,
        // missingEntries becomes [2], and one UserData(2, provider) is created below.
        var data = await GetMainStorageTable(context)
                        .AsNoTracking()
                        .Where(x => providerIds.Contains(x.ProviderId) && x.Provider == provider)
                        .ToListAsync()
                        .ConfigureAwait(false);

        // Entries are matched on ProviderId and Provider, so a row with the same id under another provider
        // does not count as present.
        var missingEntries = providerIds.Except(data.Select(x => x.ProviderId)).ToList();

        var newEntries = new List<UserData>();

        // When every id already exists, the add and re-read are skipped and the result is only the
        // rows found above.
        if (missingEntries.Count > 0)
        {
            // Except has already removed duplicates, so an id that appears twice in providerIds
            // still gets only one new entry.
            missingEntries.ForEach(x => newEntries.Add(new UserData(x, provider)));

            // Add new entries
            await BatchAddOrUpdateAsync(newEntries)
                .ConfigureAwait(false);

            // Retrieve the entries again (necessary to get the new IDs in case multiple contexts executed this same block)
            var ids = newEntries.Select(x => x.ProviderId);

            // The re-read also filters on provider, and its results replace the unsaved instances
            // in newEntries, so callers get the stored rows rather than the objects built above.
            var reFetchData = await GetMainStorageTable(context)
                                   .AsNoTracking()
                                   .Where(x => ids.Contains(x.ProviderId) && x.Provider == provider)
                                   .ToListAsync()
                                   .ConfigureAwait(false);

            // Update the list
            newEntries = reFetchData.Select(x => x.GetReadmodel()).ToList();
        }

        // Query for watched episodes with the added/retrieved animes and combine the results
        return data.Select(x => x.GetReadmodel()).Concat(newEntries).ToList();
    }

    /// <inheritdoc />
    public async Task<UserData> GetUserDataForAnimeAsync(int            providerId,
                                                         DataProviders  provider)
    {
        var context = HyperContextFactory.CreateHyperContext();

        await using var _ = context.ConfigureAwait(false);

        // Like the list overload, lookup matches both ProviderId and Provider.
        var data = await RetrieveStorageModelAsync(providerId, provider, context)
                          .ConfigureAwait(false);

        // A null result means no row exists yet for this provider id and provider pair.
        if (data == null)
        {
            // create new
            var userData = new UserData(providerId, provider);
            
            // Unlike the list overload, this path does not re-read the row, so the caller gets the
            // same instance that was passed to AddOrUpdateAsync.
            await AddOrUpdateAsync(userData)
                 .ConfigureAwait(false);

            return userData;
        }

        // GetReadmodel converts the storage entity into the UserData model returned to callers.
        return data.GetReadmodel();
    }

    /// <inheritdoc />
    protected override UserDataStorageModel CreateNewEntity(UserData model)
        => new UserDataStorageModel(model);

    /// <inheritdoc />
    protected override DbSet<UserDataStorageModel> GetMainStorageTable(HyperContext context)
        => context.UserDataStorage;

    /// <inheritdoc />
    protected override IQueryable<UserDataStorageModel> GetMainTableQueryable(DbSet<UserDataStorageModel> dbSet)
        => dbSet.AsQueryable();

    /// <inheritdoc />
    protected override IQueryable<UserDataStorageModel> GetMainTableUpdateQueryable(HyperContext context)
        => context.UserDataStorage.AsQueryable();

    /// <summary>
    /// Takes the caller's context so the lookup runs on the context that the calling method opened
    /// and will dispose.
    /// </summary>
    private async Task<UserDataStorageModel?> RetrieveStorageModelAsync(int providerId,
                                                                        DataProviders provider,
                                                                        HyperContext context)
    {
        // AsNoTracking means the returned entity is not attached to the context, and
        // FirstOrDefaultAsync yields null when no row matches.
        return await GetMainStorageTable(context)
                    .AsNoTracking()
                    .FirstOrDefaultAsync(x => x.ProviderId == providerId && x.Provider == provider)
                    .ConfigureAwait(false);
    }
}
