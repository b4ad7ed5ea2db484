/*
 * Adds favorite listing and favorite toggling on top of the batch repository base. Subclasses
 * decide which rows count as favorites through GetFavoriteBase and how the flag is written through
 * SetFavorite. Both public methods open their own context, so the queries and entities they handle
 * are valid only inside that call.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;

namespace NorveRix.Repository.RepositoryBase;

public abstract class RepositoryFavoriteBase<T, TX> : RepositoryBatchBase<T, TX>
    where T : class, IProviderStorageModel<TX>
    where TX : class, IProviderEntity
{
    protected RepositoryFavoriteBase(IHyperContextFactory hyperContextFactory,
        IPerformanceManager performanceManager,
        ILogger logger,
        DataProviders provider,
        DataTypes dataType) :
        base(hyperContextFactory, performanceManager, logger, provider, dataType)
    {
    }

    public async Task<List<int>> GetAllFavoritesAsync()
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        // The query projects to Id, so only keys are read, and it yields an empty list when no row
        // matches.
        return await GetFavoriteBase(context)
            .Select(x => x.Id)
            .ToListAsync();
    }

    public async Task<bool> MarkAsFavoriteAsync(int entityId, bool isFavorite)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        var entity = await GetMainStorageTable(context)
            .FirstOrDefaultAsync(x => x.Id == entityId)
            .ConfigureAwait(false);

        // A missing id is logged with its provider and data type and reported as false, and
        // nothing is saved.
        if (entity == null)
        {
            Logger.Warning("Could not find {Provider} {DataType} with Id {AnidbId}",
                Provider, DataType, entityId);
            return false;
        }

        // SetFavorite only changes the tracked entity. The database is written when
        // SaveChangesAsync runs on this same context.
        SetFavorite(entity, isFavorite);

        await context.SaveChangesAsync().ConfigureAwait(false);
        return true;
    }

    protected abstract IQueryable<T> GetFavoriteBase(HyperContext context);
    protected abstract void SetFavorite(T storageModel, bool isFavorite);
}
