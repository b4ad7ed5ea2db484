/*
 * Stores user settings as rows identified by their string Key rather than by database Id. Lookups
 * and the add-or-update override both search by Key, so saving the same key again updates the
 * existing row instead of adding a new one. Deletion is soft: the row stays in the table and only
 * its IsDeleted timestamp is set. Each method opens and disposes its own context from the factory.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Settings;
using NorveRix.Models.Enumerations;
using NorveRix.Models.SettingPersistence;
using NorveRix.Repository.Interfaces.Settings;
using NorveRix.Repository.RepositoryBase;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Settings;

[AutomaticContainerRegistration(typeof(ISettingRepository), ServiceReuse.PerScope)]
public class UserSettingRepository : RepositoryBase<UserSettingStorageModel, DomainSettingModel>, ISettingRepository
{
    public UserSettingRepository(
        IHyperContextFactory hyperContextFactory,
        ILogger logger
    )
        : base(hyperContextFactory, logger.ForContext<UserSettingRepository>(), DataProviders.User, DataTypes.User)
    {
    }

    /// <summary>
    /// Soft delete: stamps IsDeleted with local time and keeps the row. An unknown key logs a
    /// warning and returns false.
    /// </summary>
    public async Task<bool> DeleteByKeyAsync(string key)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var entity = await GetMainStorageTable(context)
            .FirstOrDefaultAsync(x => x.Key == key)
            .ConfigureAwait(false);
        if (entity == null)
        {
            Logger.Warning("Cannot delete setting with key {Key} as it could not be found in the database", key);
            return false;
        }

        entity.IsDeleted = DateTime.Now;
        await context.SaveChangesAsync().ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// Blocking version of GetByKeyAsync with the same query. Both filter on Key only, do not check
    /// IsDeleted, and return null when no row has the key.
    /// </summary>
    public DomainSettingModel? GetByKey(string key)
    {
        using var context = HyperContextFactory.CreateHyperContext();
        var result = GetMainStorageTable(context)
            .FirstOrDefault(x => x.Key == key);
        return result?.GetReadmodel();
    }

    public async Task<DomainSettingModel?> GetByKeyAsync(string key)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var result = await GetMainStorageTable(context)
            .FirstOrDefaultAsync(x => x.Key == key)
            .ConfigureAwait(false);
        return result?.GetReadmodel();
    }

    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainSettingModel model,
        UserSettingStorageModel? storageEntity)
    {
        return Task.CompletedTask;
    }

    protected override UserSettingStorageModel CreateNewEntity(DomainSettingModel model)
    {
        return new UserSettingStorageModel(model);
    }

    protected override DbSet<UserSettingStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.UserSettingStorage;
    }

    [ExcludeFromCodeCoverage(Justification = "The setting repository does not have placeholders")]
    protected override IQueryable<UserSettingStorageModel>
        GetMainTableQueryable(DbSet<UserSettingStorageModel> dbSet)
    {
        return dbSet.AsQueryable();
    }

    protected override IQueryable<UserSettingStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        return context.UserSettingStorage.AsQueryable();
    }

    /// <summary>
    /// Finds the row by Key rather than by Id, so a model that carries no Id still updates the
    /// setting already stored under its key.
    /// </summary>
    protected override async Task<UserSettingStorageModel?> HandleAddOrUpdateAsync(HyperContext context,
        DomainSettingModel model)
    {
        var entity = await GetMainStorageTable(context).FirstOrDefaultAsync(x => x.Key == model.Key)
            .ConfigureAwait(false);
        var entityWrapper = default(Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<UserSettingStorageModel>);
        if (entity == null)
        {
            Logger.Verbose("Adding setting with Key {Key} to the database", model.Key);
            // A new row is built from the model and added to the context; it is not saved here.
            entity = CreateNewEntity(model);
            entityWrapper = await GetMainStorageTable(context).AddAsync(entity).ConfigureAwait(false);
        }
        else
        {
            Logger.Verbose("Updating setting with Key {Key}", model.Key);
            // An existing row is changed in place on the tracked entity, so the model's Id is
            // never consulted.
            entity.Update(model);
        }

        // Returns the entity only when a row was added. After an update entityWrapper is still
        // default, so the result is null.
        return entityWrapper?.Entity;
    }

    [ExcludeFromCodeCoverage(Justification = "The setting repository does not have placeholders")]
    protected override Task PopulatePlaceholders(HyperContext context, DomainSettingModel model,
        UserSettingStorageModel? databaseEntity)
    {
        return Task.CompletedTask;
    }
}
