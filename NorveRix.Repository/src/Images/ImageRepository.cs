using NorveRix.Database.Context;
using NorveRix.Database.Images;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Images;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using JetBrains.Annotations;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Images;

/// <summary>
/// Repository for handling image metadata entries and cached image bytes.
/// </summary>
[AutomaticContainerRegistration(typeof(IImageRepository), ServiceReuse.Singleton)]
[UsedImplicitly]
public sealed class ImageRepository : RepositoryBatchWithoutPlaceholderBase<ImageStorageModel, ImageData>,
                                      IImageRepository
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageRepository"/> class.
    /// </summary>
    /// <param name="hyperContextFactory">
    /// Factory used to create database contexts for cache access.
    /// </param>
    /// <param name="performanceManager">
    /// Performance manager used to optimize database operations.
    /// </param>
    /// <param name="logger">
    /// Logger used for diagnostics and tracing.
    /// </param>
    public ImageRepository(IHyperContextFactory hyperContextFactory,
                           IPerformanceManager  performanceManager,
                           ILogger              logger)
        : base(hyperContextFactory,
               performanceManager,
               logger.ForContext<ImageRepository>(),
               DataProviders.User,
               DataTypes.File)
    {
    }

    /// <summary>
    /// Deletes image metadata entries by their IDs.
    /// </summary>
    /// <param name="provider">
    /// The data provider to filter entries.
    /// </param>
    /// <param name="dataType">
    /// The data type to filter entries.
    /// </param>
    /// <param name="entryIds">
    /// IDs of the entries to delete.
    /// </param>
    public async Task BatchDeleteEntriesAsync(DataProviders          provider,
                                              DataTypes              dataType,
                                              IEnumerable<int>       entryIds)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // Rows are loaded and tracked before being changed, so SaveChangesAsync writes one update
        // per matching row; an empty or unmatched id list loads nothing and the save makes no
        // changes.
        var entries = await GetMainStorageTable(context)
                            .Where(x => x.Provider == provider && x.DataType == dataType && entryIds.Contains(x.EntryId))
                            .ToListAsync()
                            .ConfigureAwait(false);
        // Deletion is a soft delete that stamps local time into IsDeleted; rows stay in the table
        // and are still returned by the read methods in this class, which do not filter on
        // IsDeleted.
        entries.ForEach(x => x.IsDeleted = DateTime.Now);
        await context.SaveChangesAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes all entries for a specific data provider.
    /// </summary>
    /// <param name="provider">
    /// The data provider whose entries should be deleted.
    /// </param>
    public void DeleteAllEntriesForProvider(DataProviders provider)
    {
        // Synchronous twin of DeleteAllEntriesForProviderAsync; it blocks the calling thread for
        // both the load and the save.
        using var context = HyperContextFactory.CreateHyperContext();
        // Unlike the batch delete, this filter ignores DataType, so every row of the provider is
        // marked regardless of its kind.
        GetMainStorageTable(context)
           .Where(x => x.Provider == provider)
           .ToList()
           .ForEach(x => x.IsDeleted = DateTime.Now);
        context.SaveChanges();
    }

    /// <summary>
    /// Deletes all entries for a specific data provider asynchronously.
    /// </summary>
    /// <param name="provider">
    /// The data provider whose entries should be deleted.
    /// </param>
    public async Task DeleteAllEntriesForProviderAsync(DataProviders provider)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // Same provider-wide soft delete as the synchronous version, with DataType ignored and
        // each matching row loaded and tracked before the save.
        var entries = await GetMainStorageTable(context)
                          .Where(x => x.Provider == provider)
                          .ToListAsync()
                          .ConfigureAwait(false);
        entries.ForEach(x => x.IsDeleted = DateTime.Now);
        await context.SaveChangesAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Retrieves the image data for a specific entry and provider.
    /// </summary>
    /// <param name="entryId">
    /// ID of the entry to retrieve.
    /// </param>
    /// <param name="provider">
    /// The data provider of the entry.
    /// </param>
    /// <param name="dataType">
    /// The data type of the entry.
    /// </param>
    /// <returns>
    /// The <see cref="ImageData"/> for the entry, or null if not found.
    /// </returns>
    public async Task<ImageData?> GetDataForProviderAsync(int            entryId,
                                                          DataProviders  provider,
                                                          DataTypes      dataType)
    {
        await using var                context = HyperContextFactory.CreateHyperContext();
        // FirstOrDefaultAsync has no ordering, so if several rows share entry, provider and type,
        // which one is returned is not fixed; none gives null.
        var                            entry   = await GetMainStorageTable(context)
                                                      .Where(x => x.EntryId == entryId
                                                               && x.Provider == provider
                                                               && x.DataType == dataType)
                                                      .FirstOrDefaultAsync()
                                                      .ConfigureAwait(false);
        return entry?.GetReadmodel();
    }

    /// <summary>
    /// Retrieves the image data of all entries for a specific provider.
    /// </summary>
    /// <param name="provider">
    /// The data provider whose entries should be retrieved.
    /// </param>
    /// <returns>
    /// A list of <see cref="ImageData"/> for the provider.
    /// </returns>
    public async Task<List<ImageData>> GetAllDataForProviderAsync(DataProviders provider)
    {
        await using var        context = HyperContextFactory.CreateHyperContext();
        // Provider is the only filter here, so rows of every data type and rows already marked
        // deleted are all returned.
        var                    source  = await GetMainStorageTable(context)
                                              .Where(x => x.Provider == provider)
                                              .ToListAsync()
                                              .ConfigureAwait(false);
        // Conversion to the read model happens after ToListAsync, in memory, so GetReadmodel is
        // never translated to SQL.
        return source.Select(x => x.GetReadmodel())
                     .ToList();
    }

    /// <summary>
    /// Retrieves all IDs of entries updated strictly after the specified date,
    /// for a given provider and data type.
    /// </summary>
    /// <param name="lastUpdate">The cutoff DateTime.</param>
    /// <param name="provider">The data provider to filter entries for.</param>
    /// <param name="dataType">The data type to filter entries for.</param>
    /// <returns>A list of integers representing the entry IDs.</returns>
    public async Task<List<int>> GetIdsUpdatedAfterDateAsync(DateTime       lastUpdate,
                                                             DataProviders  provider,
                                                             DataTypes      dataType)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // The comparison is strictly greater, so a row whose LastUpdate equals the cutoff is left
        // out; passing the latest seen time back in therefore does not return that row again.
        return await GetMainStorageTable(context)
                     .Where(x => x.LastUpdate > lastUpdate
                              && x.Provider == provider
                              && x.DataType == dataType)
                     .Select(x => x.EntryId)
                     .ToListAsync()
                     .ConfigureAwait(false);
    }

    /// <inheritdoc/>
    protected override ImageStorageModel CreateNewEntity(ImageData model)
    {
        return new ImageStorageModel(model);
    }

    /// <inheritdoc/>
    protected override DbSet<ImageStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.ImageStorage;
    }

    /// <inheritdoc/>
    protected override IQueryable<ImageStorageModel> GetMainTableQueryable(DbSet<ImageStorageModel> dbSet)
    {
        return dbSet.AsQueryable();
    }

    /// <inheritdoc/>
    protected override IQueryable<ImageStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        return context.ImageStorage.AsQueryable();
    }

    /// <summary>
    /// Handles adding or updating an image entry and populates its placeholders.
    /// </summary>
    /// <param name="context">The database context.</param>
    /// <param name="model">The image data model.</param>
    /// <returns>The added storage model, or null if an existing entry was updated.</returns>
    protected override async Task<ImageStorageModel?> HandleAddOrUpdateAsync(HyperContext context,
                                                                             ImageData   model)
    {
        // An image is one entry's of one provider and data type, as the reads above look it up.
        var existing = await GetMainStorageTable(context)
                             .FirstOrDefaultAsync(x => x.EntryId == model.EntryId && x.Provider == model.Provider && x.DataType == model.DataType)
                             .ConfigureAwait(false);
        Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<ImageStorageModel>? entry = null;
        if (existing == null)
        {
            Logger.Verbose("Adding {Provider} {DataType} with Id {EntryId} to the database",
                           Provider,
                           DataType,
                           model.EntryId);
            // The new entity is assigned back to existing so the placeholder step below receives
            // the same tracked instance in both branches.
            existing = CreateNewEntity(model);
            entry    = await GetMainStorageTable(context).AddAsync(existing).ConfigureAwait(false);
        }
        else
        {
            Logger.Verbose("Updating {Provider} {DataType} with Id {EntryId}", Provider, DataType, model.EntryId);
            existing.Update(model);
        }

        // Runs for both the added and the updated entity, after the entity is tracked, so
        // placeholders are filled in either case.
        await PopulatePlaceholders(context, model, existing).ConfigureAwait(false);
        // A new row yields its tracked entity and an update yields null, so callers can tell
        // additions from updates; saving is left to the caller because nothing here calls
        // SaveChanges.
        return entry?.Entity;
    }
}
