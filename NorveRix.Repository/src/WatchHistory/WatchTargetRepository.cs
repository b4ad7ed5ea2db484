/*
 * Reads and stores the user's watch targets, which are date ranges kept as
 * UserWatchTargetStorageModel rows. Lookups open a fresh context per call, query without tracking
 * and convert the row to its read model, returning null when nothing matches. The overrides give
 * the base class the table, a plain queryable and an entity factory, and have no related data or
 * placeholders to handle.
 */
using NorveRix.Database.Context;
using NorveRix.Database.User.WatchHistory;
using NorveRix.Database.Interfaces;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Repository.Interfaces.WatchHistory;
using NorveRix.Repository.RepositoryBase;
using Microsoft.EntityFrameworkCore;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.WatchHistory;

using Models.User.WatchHistory;

/// <summary>
/// Registered as one shared instance, so it keeps no context between calls.
/// </summary>
[AutomaticContainerRegistration(typeof(IWatchTargetRepository), ServiceReuse.Singleton)]
public class WatchTargetRepository : RepositoryBase<UserWatchTargetStorageModel, UserWatchTargetModel>,
    IWatchTargetRepository
{
    public WatchTargetRepository(IHyperContextFactory hyperContextFactory, Serilog.ILogger logger) : base(
        hyperContextFactory, logger.ForContext<WatchTargetRepository>(), Models.Enumerations.DataProviders.User,
        Models.Enumerations.DataTypes.WatchSession)
    {
    }

    /// <summary>
    /// Matches only a target that covers the whole week, starting on or before its first day and
    /// ending on or after its last. There is no ordering, so when several match, whichever row the
    /// database returns first is used.
    /// </summary>
    public async Task<UserWatchTargetModel?> GetWatchTargetForAWeekAsync(DateTime dateInWeek)
    {
        var startOfWeek = dateInWeek.GetStartOfWeek();
        var endOfWeek = dateInWeek.GetEndOfWeek();
        
        await using var context = HyperContextFactory.CreateHyperContext();
        var storageEntity = await GetMainStorageTable(context).AsNoTracking().FirstOrDefaultAsync(x => x.StartDate <= startOfWeek && x.EndDate >= endOfWeek).ConfigureAwait(false);
        return storageEntity?.GetReadmodel();
    }

    public async Task<UserWatchTargetModel?> GetWatchTargetWithSpecificStartDateAsync(DateTime startDate)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // Both lookups reuse the same context, which is disposed when the method returns.
        var storageEntity = await GetMainStorageTable(context).AsNoTracking().FirstOrDefaultAsync(x => x.StartDate == startDate).ConfigureAwait(false);
        
        //fall back to the default target without an end date
        storageEntity ??= await GetMainStorageTable(context).AsNoTracking().FirstOrDefaultAsync(x => x.EndDate == DateTime.MaxValue)
            .ConfigureAwait(false);
        return storageEntity?.GetReadmodel();
    }

    /// <summary>
    /// Watch targets have no related rows, so nothing extra is written.
    /// </summary>
    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, UserWatchTargetModel model,
        UserWatchTargetStorageModel storageEntity)
    {
        //do nothing
        return Task.CompletedTask;
    }

    protected override UserWatchTargetStorageModel CreateNewEntity(UserWatchTargetModel model)
    {
        return new(model);
    }

    protected override DbSet<UserWatchTargetStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.UserWatchTargetStorage;
    }

    /// <summary>
    /// No includes are added, so queries load the target row alone.
    /// </summary>
    protected override IQueryable<UserWatchTargetStorageModel> GetMainTableQueryable(
        DbSet<UserWatchTargetStorageModel> dbSet)
    {
        return dbSet.AsQueryable();
    }

    protected override IQueryable<UserWatchTargetStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        return context.UserWatchTargetStorage.AsQueryable();
    }

    protected override Task PopulatePlaceholders(HyperContext context, UserWatchTargetModel model,
        UserWatchTargetStorageModel databaseEntity)
    {
        return Task.CompletedTask;
    }
}
