/*
 * Stores and queries user watch entries, with the shared batch logic taken from the base class.
 * The overrides below supply the watch-entry table, build storage rows from models, and keep only
 * rows whose IsDeleted is null. The two public queries each open and dispose their own context, so
 * this singleton holds no context between calls.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.WatchHistory;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User.WatchHistory;
using NorveRix.Repository.Interfaces.WatchHistory;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using ILogger = Serilog.ILogger;

namespace NorveRix.Repository.WatchHistory;

/// <summary>
/// The <see cref="WatchEntryRepository"/> class is a repository class used to execute tasks related to the <see cref="UserWatchEntryModel"/>.
/// </summary>
[AutomaticContainerRegistration(typeof(IWatchEntryRepository), ServiceReuse.Singleton)]
public sealed class WatchEntryRepository : RepositoryBatchWithoutPlaceholderBase<UserWatchEntryStorageModel, UserWatchEntryModel>, IWatchEntryRepository
{
    /// <inheritdoc />
    public WatchEntryRepository(IHyperContextFactory hyperContextFactory, ILogger logger, IPerformanceManager performanceManager) : base(hyperContextFactory, performanceManager, logger.ForContext<WatchEntryRepository>(), DataProviders.User, DataTypes.WatchSession)
    {
    }

    /// <inheritdoc cref="IWatchEntryRepository.GetOldestWatchEntryDateAsync"/>
    public async Task<DateTime?> GetOldestWatchEntryDateAsync()
    {
        // The context is disposed when the method returns, after the awaited query has finished.
        await using var context = HyperContextFactory.CreateHyperContext();

        // Casting to DateTime? makes an empty filtered table yield null rather than the default
        // DateTime.
        var date = await GetMainTableQueryable(context.UserWatchEntryStorage)
                            .OrderBy(x => x.WatchDate)
                            .Select(x => (DateTime?)x.WatchDate)
                            .FirstOrDefaultAsync()
                            .ConfigureAwait(false);

        return date;
    }

    /// <inheritdoc cref="IWatchEntryRepository.GetWatchIdsForADateRangeAsync"/>
    public async Task<List<int>> GetWatchIdsForADateRangeAsync(DateTime startDate, DateTime endDate)
    {
        // A fresh context per call keeps concurrent callers of the singleton from sharing one
        // context.
        await using var context = HyperContextFactory.CreateHyperContext();
        // Both bounds are inclusive: if endDate is midnight, an entry at 14:00 that same day is
        // left out.
        return await GetMainTableUpdateQueryable(context)
                    .Where(x => x.WatchDate >= startDate && x.WatchDate <= endDate)
                    .Select(x => x.Id)
                    .ToListAsync()
                    .ConfigureAwait(false);
    }

    /// <inheritdoc cref="RepositoryBatchWithoutPlaceholderBase{TStorage,TDataModel}.CreateNewEntity"/>
    protected override UserWatchEntryStorageModel CreateNewEntity(UserWatchEntryModel model)
    {
        // Mapping from model to storage row is left to the storage model's constructor.
        return new UserWatchEntryStorageModel(model);
    }

    /// <inheritdoc cref="RepositoryBase{TStorage,TDataModel}.GetMainStorageTable"/>
    protected override DbSet<UserWatchEntryStorageModel> GetMainStorageTable(HyperContext context)
    {
        // The base class reads and writes through the table returned here.
        return context.UserWatchEntryStorage;
    }

    /// <inheritdoc cref="RepositoryBase{TStorage,TDataModel}.GetMainTableQueryable"/>
    protected override IQueryable<UserWatchEntryStorageModel> GetMainTableQueryable(DbSet<UserWatchEntryStorageModel> dbSet)
    {
        // This filter and the one in GetMainTableUpdateQueryable must match, or reads and updates
        // would see different rows.
        return dbSet
                    .Where(x => x.IsDeleted == null)
                    .AsQueryable();
    }

    /// <inheritdoc cref="RepositoryBase{TStorage,TDataModel}.GetMainTableUpdateQueryable"/>
    protected override IQueryable<UserWatchEntryStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        // Entries with a non-null IsDeleted are excluded, so the date-range ID query skips them.
        return context.UserWatchEntryStorage
                        .Where(x => x.IsDeleted == null)
                        .AsQueryable();
    }
}
