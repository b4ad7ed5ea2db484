/*
 * Stores the last known position, in seconds, for each AniDB episode and finds rows by
 * AnidbEpisodeId rather than by row Id. It builds on the batch repository base, which also takes a
 * performance manager. The public queries and the reset each open and dispose their own context.
 * The reset zeroes positions instead of deleting rows. The overrides add no related data, includes
 * or placeholders.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Files;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;

namespace NorveRix.Repository.UserData;

/// <summary>
/// Registered without a reuse argument, unlike the other two repositories, so the attribute's
/// default lifetime applies.
/// </summary>
[AutomaticContainerRegistration(typeof(IUserLastPositionRepository))]
public sealed class UserLastPositionRepository : RepositoryBatchWithoutPlaceholderBase<UserLastKnownPositionStorageModel,
    DomainFileLastPosition>, IUserLastPositionRepository
{
    public UserLastPositionRepository(
        IHyperContextFactory hyperContextFactory,
        ILogger logger,
        IPerformanceManager performanceManager
    )
        : base(hyperContextFactory, performanceManager, logger.ForContext<UserLastPositionRepository>(),
            DataProviders.User, DataTypes.File)
    {
    }

    /// <summary>
    /// Returns null when no row exists for the episode. If several rows share the episode Id,
    /// whichever row the database yields first is returned.
    /// </summary>
    public async Task<DomainFileLastPosition?> GetLastKnownPositionForEpisodeAsync(int episodeId)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var query = await GetMainStorageTable(context)
            .FirstOrDefaultAsync(x => x.AnidbEpisodeId == episodeId)
            .ConfigureAwait(false);
        return query?.GetReadmodel();
    }

    /// <summary>
    /// The projection is to a non-nullable int, so FirstOrDefaultAsync yields 0, not null, when no
    /// row matches. A result of 0 therefore means no position is stored.
    /// </summary>
    public async Task<int?> GetPositionIdForEpisodeIdAsync(int anidbEpisodeId)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var result = await GetMainStorageTable(context)
            .Where(x => x.AnidbEpisodeId == anidbEpisodeId)
            .Select(x => x.Id)
            .FirstOrDefaultAsync()
            .ConfigureAwait(false);
        return result;
    }

    /// <summary>
    /// Sets PositionInSeconds to 0 on every row whose episode is listed and keeps the rows. Ids
    /// without a row are ignored, and an empty list loads nothing and saves no changes.
    /// </summary>
    public async Task ResetLastKnownPositionsAsync(List<int> anidbEpisodeIds)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var entities = await GetMainStorageTable(context)
            .Where(x => anidbEpisodeIds.Contains(x.AnidbEpisodeId))
            .ToListAsync()
            .ConfigureAwait(false);
        entities.ForEach(x => x.PositionInSeconds = 0);
        await context.SaveChangesAsync().ConfigureAwait(false);
    }

    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainFileLastPosition model,
        UserLastKnownPositionStorageModel? storageEntity)
    {
        return Task.CompletedTask;
    }

    protected override UserLastKnownPositionStorageModel CreateNewEntity(DomainFileLastPosition model)
    {
        return new UserLastKnownPositionStorageModel(model);
    }

    protected override DbSet<UserLastKnownPositionStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.UserLastKnownPositionStorage;
    }

    protected override IQueryable<UserLastKnownPositionStorageModel>
        GetMainTableQueryable(DbSet<UserLastKnownPositionStorageModel> dbSet)
    {
        // Returns the bare table with no navigation properties included; the update query below
        // does the same.
        return dbSet;
    }

    protected override IQueryable<UserLastKnownPositionStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        return context.UserLastKnownPositionStorage;
    }

    protected override Task PopulatePlaceholders(HyperContext context, DomainFileLastPosition model,
        UserLastKnownPositionStorageModel? databaseEntity)
    {
        return Task.CompletedTask;
    }
}
