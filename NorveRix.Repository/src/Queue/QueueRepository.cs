/*
 * Stores and removes user queue entries through Entity Framework Core, as the User provider's
 * Queue data type. The overridden hooks tell the inherited batch logic which table to use, how to
 * query it and how to build a storage row from a domain model. The placeholder hooks come from the
 * parent as no-ops, and DeleteAsync works on its own context without the batch flow.
 */
using NorveRix.Database.Context;
using NorveRix.Database.User.Queue;
using NorveRix.Database.Interfaces;
using VaraniumSharp.Attributes;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Queue;

/// <summary>
/// Registered as one shared instance. The class keeps no fields of its own, and every operation
/// opens a fresh context, so calls do not share tracked entities.
/// </summary>
[AutomaticContainerRegistration(typeof(IQueueRepository), ServiceReuse.Singleton)]
public class QueueRepository : RepositoryBatchWithoutPlaceholderBase<UserQueueStorageModel, DomainQueueModel>,
    IQueueRepository
{
    public QueueRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager,
        ILogger logger) : base(hyperContextFactory, performanceManager, logger.ForContext<QueueRepository>(),
        DataProviders.User, DataTypes.Queue)
    {
    }

    public override async Task<bool> DeleteAsync(int id)
    {
        // The context is disposed when the method returns, so the loaded entity is tracked only
        // for this one delete.
        await using var context = HyperContextFactory.CreateHyperContext();
        var entity = await GetMainStorageTable(context).FirstOrDefaultAsync(x => x.Id == id).ConfigureAwait(false);

        // An unknown id returns false before any change is made or SaveChangesAsync is called.
        if (entity == null)
            return false;

        // Remove needs an entity tracked by this same context, which is why the row is loaded
        // first in this context.
        GetMainStorageTable(context).Remove(entity);
        await context.SaveChangesAsync().ConfigureAwait(false);

        return true;
    }

    protected override UserQueueStorageModel CreateNewEntity(DomainQueueModel model) =>
        new UserQueueStorageModel(model);

    protected override DbSet<UserQueueStorageModel> GetMainStorageTable(HyperContext context) =>
        context.UserQueueStorage;

    /// <summary>
    /// No filter or include is applied, so reads see every queue row with only its own columns.
    /// </summary>
    protected override IQueryable<UserQueueStorageModel> GetMainTableQueryable(DbSet<UserQueueStorageModel> dbSet) =>
        dbSet.AsQueryable();

    protected override IQueryable<UserQueueStorageModel> GetMainTableUpdateQueryable(HyperContext context) =>
        context.UserQueueStorage.AsQueryable();
}
