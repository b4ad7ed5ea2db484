/*
 * Stores a read model TX as an EF Core storage entity T and reads it back, with subclasses
 * supplying the table, queries, entity creation and related data. Each public call creates its own
 * HyperContext from the factory and disposes it at the end. AddOrUpdateAsync runs
 * HandleAddOrUpdateAsync and then saves, so all changes made by the lookup and the subclass hooks
 * are committed together. DeleteAsync sets a timestamp on the row instead of removing it. Reads go
 * through the subclass queryable and convert the entity back with GetReadmodel.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Repository.RepositoryBase;

public abstract class RepositoryBase<T, TX>
    where T : class, IStorageModel<TX>
    where TX : class, IDatabaseEntity
{
    /// <summary>
    /// Created with a count of one, so only one AddOrUpdateAsync on this instance runs at a time.
    /// Two concurrent calls with the same new Id therefore cannot both miss the lookup and insert
    /// twice.
    /// </summary>
    protected readonly SemaphoreSlim AddOrUpdateSemaphore;

    protected readonly SemaphoreSlim ContextSemaphore;
    protected readonly DataTypes DataType;
    protected readonly IHyperContextFactory HyperContextFactory;
    protected readonly ILogger Logger;

    protected readonly DataProviders Provider;

    protected RepositoryBase(IHyperContextFactory hyperContextFactory,
        ILogger logger, DataProviders provider, DataTypes dataType)
    {
        HyperContextFactory = hyperContextFactory;
        Logger = logger;
        Provider = provider;
        DataType = dataType;
        ContextSemaphore = new SemaphoreSlim(1);
        AddOrUpdateSemaphore = new SemaphoreSlim(1);
    }

    /// <summary>
    /// Returns false instead of throwing when anything fails, after logging the error. The
    /// semaphore is released in the finally block, so a failed call does not block later calls.
    /// </summary>
    public virtual async Task<bool> AddOrUpdateAsync(TX model)
    {
        await AddOrUpdateSemaphore.WaitAsync();
        try
        {
            await using var context = HyperContextFactory.CreateHyperContext();

            var savedEntity = await HandleAddOrUpdateAsync(context, model).ConfigureAwait(false);
            await context.SaveChangesAsync().ConfigureAwait(false);

            // savedEntity is non-null only when a new row was added. Its Id is read after
            // SaveChangesAsync, so any key assigned by the save is copied back onto the caller's
            // model.
            if (savedEntity != null) model.Id = savedEntity.Id;

            return true;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occurred while adding/updating the {Provider} {DataType} with Id {AnidbId}",
                Provider, DataType, model.Id);

            return false;
        }
        finally
        {
            AddOrUpdateSemaphore.Release();
        }
    }

    protected virtual async Task<T?> HandleAddOrUpdateAsync(HyperContext context, TX model)
    {
        // The subclass queryable is tried first, so related data it includes is loaded before the
        // update hooks run.
        var databaseEntity = await GetMainTableQueryable(GetMainStorageTable(context)).FirstOrDefaultAsync(
                x => x.Id == model.Id)
            .ConfigureAwait(false);
        if (databaseEntity == null)
        {
            // FindAsync is the fallback when the queryable returns nothing, for example because it
            // filters rows out. It checks entities the context already tracks before querying the
            // database.
            databaseEntity = await FindByIdAsync(context, model).ConfigureAwait(false);
        }

        Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<T>? addedEntity = null;
        if (databaseEntity == null)
        {
            Logger.Verbose("Adding {Provider} {DataType} with Id {AnidbId} to the database", Provider, DataType,
                model.Id);
            databaseEntity = CreateNewEntity(model);
            addedEntity = await GetMainStorageTable(context).AddAsync(databaseEntity).ConfigureAwait(false);
        }
        else
        {
            Logger.Verbose("Updating {Provider} {DataType} with Id {AnidbId}", Provider, DataType, model.Id);
            // The entity loaded here is tracked, so changes made by Update are written on the
            // caller's SaveChangesAsync without calling Update on the DbSet.
            databaseEntity.Update(model);
        }

        await AddOrUpdateAdditionalDataAsync(context, model, databaseEntity).ConfigureAwait(false);
        // Runs after additional data, so placeholders can see the main entity and its related rows
        // in the same context.
        await PopulatePlaceholders(context, model, databaseEntity).ConfigureAwait(false);

        // Null for updates, which tells AddOrUpdateAsync not to overwrite the model's Id.
        return addedEntity?.Entity;
    }

    protected abstract T CreateNewEntity(TX model);

    protected abstract DbSet<T> GetMainStorageTable(HyperContext context);

    protected abstract IQueryable<T> GetMainTableQueryable(DbSet<T> dbSet);
    protected abstract IQueryable<T> GetMainTableUpdateQueryable(HyperContext context);

    protected abstract Task AddOrUpdateAdditionalDataAsync(HyperContext context, TX model, T storageEntity);

    protected abstract Task PopulatePlaceholders(HyperContext context, TX model, T databaseEntity);

    public virtual async Task<bool> DeleteAsync(int id)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        var actuallyDeleted = false;

        var databaseEntity = await GetMainStorageTable(context).FirstOrDefaultAsync(x => x.Id == id)
            .ConfigureAwait(false);
        if (databaseEntity == null)
        {
            Logger.Warning("Cannot delete {Provider} {DataType} with Id {AnidbId} as it couldn't be found in the database", Provider,
                DataType, id);
        }
        else
        {
            // Soft delete using local time. The row stays in the table and GetAllIdsAsync still
            // returns it.
            databaseEntity.IsDeleted = DateTime.Now;
            await context.SaveChangesAsync().ConfigureAwait(false);
            actuallyDeleted = true;
        }
        
        return actuallyDeleted;
    }

    public async Task<IEnumerable<int>> GetAllIdsAsync()
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        // Read-only, so AsNoTracking is used. Ids of zero or below are left out.
        return await GetMainStorageTable(context).AsNoTracking().Where(x => x.Id > 0).Select(x => x.Id).ToListAsync()
            .ConfigureAwait(false);
    }

    public async Task<TX?> GetByIdAsync(int id)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        var storageEntity = await GetMainTableQueryable(GetMainStorageTable(context)).FirstOrDefaultAsync(x =>
             x.Id == id)
            .ConfigureAwait(false);
        // Returns null when no row matches, including rows the subclass queryable filters out.
        return storageEntity?.GetReadmodel();
    }

    protected virtual async Task<T?> FindByIdAsync(HyperContext context, TX model)
    {
        return await GetMainStorageTable(context).FindAsync(model.Id).ConfigureAwait(false);
    }
}
