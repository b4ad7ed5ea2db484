/*
 * Fills in the placeholder hooks of the batch repository base with steps that do nothing, for data
 * types that carry no placeholder or extra related data. A derived repository then only supplies
 * table access and entity creation, as the queue repository does.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Repository.RepositoryBase;

public abstract class RepositoryBatchWithoutPlaceholderBase<T, TX> : RepositoryBatchBase<T, TX>
    where T : class, IProviderStorageModel<TX>
    where TX : class, IProviderEntity
{
    protected RepositoryBatchWithoutPlaceholderBase(IHyperContextFactory hyperContextFactory,
        IPerformanceManager performanceManager,
        ILogger logger,
        DataProviders provider,
        DataTypes dataType) :
        base(hyperContextFactory, performanceManager, logger, provider, dataType)
    {
    }

    /// <summary>
    /// Each hook here returns an already-completed task and leaves the context, models and entity
    /// untouched. Because of this, any order or number of calls the base makes to them has no
    /// effect.
    /// </summary>
    protected override async Task AddOrUpdateAdditionalDataAsync(HyperContext context, TX model,
        T storageEntity) => await Task.CompletedTask;

    protected override async Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<TX> models) =>
        await Task.CompletedTask;

    protected override async Task PopulatePlaceholders(HyperContext context, TX model, T databaseEntity) =>
        await Task.CompletedTask;

    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<TX> models) =>
        await Task.CompletedTask;

    protected override async Task UnloadPlaceholderDataAsync() => await Task.CompletedTask;
}
