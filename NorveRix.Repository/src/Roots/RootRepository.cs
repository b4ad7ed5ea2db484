/*
 * Saves storage roots and the drives they live on through Entity Framework. Adding or updating a
 * root goes through the shared repository base, while drive upserts, deletes, batch updates and
 * bulk reads work on the context directly. A root must reference a drive, either by DriveId or by
 * a drive object. The additional-data hook inserts a drive whose Id is 0 in the same context as
 * the root. Methods that query directly each open their own context from the factory and dispose
 * it before returning.
 */
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Roots;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Roots;
using NorveRix.Repository.Interfaces.Roots;
using NorveRix.Repository.RepositoryBase;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Roots;

[AutomaticContainerRegistration(typeof(IRootRepository), ServiceReuse.PerScope)]
public class RootRepository : RepositoryBase<UserRootStorageModel, DomainStorageRoot>, IRootRepository
{
    public RootRepository(
        IHyperContextFactory hyperContextFactory,
        ILogger logger
    )
        : base(hyperContextFactory, logger.ForContext<RootRepository>(), DataProviders.User, DataTypes.File)
    {
    }

    /// <summary>
    /// Rejects a root that names no drive at all: a model with DriveId 0 and a null Drive throws
    /// before anything is written. A null model is not checked here and goes straight to the base.
    /// </summary>
    public override Task<bool> AddOrUpdateAsync(DomainStorageRoot? model)
    {
        if (model != null && model.DriveId == 0 && model.Drive == null)
        {
            throw new InvalidOperationException($"Cannot create Root {model.Directory} as it doesn't have a drive");
        }

        return base.AddOrUpdateAsync(model);
    }

    /// <summary>
    /// Inserts or updates a drive and writes the stored row's Id back onto the domain model.
    /// </summary>
    public async Task AddOrUpdateDriveAsync(DomainDrive model)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // Matches on Id or on drive letter. A model with Id 0 whose letter already exists
        // therefore updates that row rather than adding another row for the same letter.
        var drive = await context.UserDriveStorage.FirstOrDefaultAsync(x =>
            x.Id == model.Id || x.DriveLetter == model.DriveLetter
        )
            .ConfigureAwait(false);
        var newDrive = default(UserDriveStorageModel?);

        if (drive == null)
        {
            Logger.Verbose("Adding Drive with letter {DriveLetter} of type {DriveType}", model.DriveLetter,
                model.DriveType);
            drive = new UserDriveStorageModel(model);
            var entry = await context.UserDriveStorage.AddAsync(drive)
                .ConfigureAwait(false);
            newDrive = entry.Entity;
        }
        else
        {
            Logger.Verbose("Updating Drive with letter {DriveLetter} of type {DriveType}", drive.DriveLetter,
                drive.DriveType);
            drive.Update(model);
            // Copies the stored Id back, so a caller that matched only by letter learns the
            // existing row's Id.
            model.Id = drive.Id;
        }

        await context.SaveChangesAsync().ConfigureAwait(false);
        // The database generates the key of an inserted row when it saves, so the new Id can only
        // be read back after SaveChangesAsync.
        if (newDrive != null)
        {
            model.Id = newDrive.Id;
        }
    }

    public async Task<bool> BatchUpdateRootsAsync(IList<DomainStorageRoot> roots)
    {
        // Every root must already have an Id. With three roots where one has Id 0, idsToUpdate
        // holds two entries, the counts differ and the call throws.
        var idsToUpdate = roots.Where(x => x.Id != 0).Select(x => x.Id).ToList();
        if (idsToUpdate.Count != roots.Count)
        {
            throw new InvalidOperationException(
                "This method can only be used to update existing Roots, it cannot add new Roots.");
        }

        // The validation throw above sits outside this try, so it reaches the caller. Any failure
        // while loading or saving is caught here and reported as false instead.
        try
        {
            await using var context = HyperContextFactory.CreateHyperContext();
            // Ids with no stored row are skipped without error, because only the entities loaded
            // here are updated.
            var entities = await GetMainStorageTable(context)
                .Where(x => idsToUpdate.Contains(x.Id))
                .ToListAsync()
                .ConfigureAwait(false);
            foreach (var entry in entities)
            {
                // If the list repeats an Id, First picks the earliest entry and the later ones
                // have no effect.
                var model = roots.First(x => x.Id == entry.Id);
                entry.Update(model);
            }

            await context.SaveChangesAsync().ConfigureAwait(false);
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Removes the drive row outright and returns false when no drive has this Id.
    /// </summary>
    public async Task<bool> DeleteDriveAsync(int id)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var result = await context.UserDriveStorage.FirstOrDefaultAsync(x => x.Id == id).ConfigureAwait(false);
        if (result == null)
        {
            return false;
        }

        context.UserDriveStorage.Remove(result);
        await context.SaveChangesAsync().ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// Removes the root row outright, unlike the settings repository, which only marks rows
    /// deleted.
    /// </summary>
    public async Task<bool> DeleteRootAsync(int id)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var result = await context.UserRootStorage.FirstOrDefaultAsync(x => x.Id == id).ConfigureAwait(false);
        if (result == null)
        {
            return false;
        }

        context.UserRootStorage.Remove(result);
        await context.SaveChangesAsync().ConfigureAwait(false);
        return true;
    }

    public async Task<List<DomainDrive>> GetAllDomainDrivesAsync()
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var result = await context.UserDriveStorage.ToListAsync().ConfigureAwait(false);
        return result.Select(x => x.GetReadmodel()).ToList();
    }

    public async Task<List<DomainStorageRoot>> GetAllRootsAsync()
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // Reads the table directly rather than through GetMainTableQueryable, so no Include of
        // Drive is applied here.
        var result = await GetMainStorageTable(context).ToListAsync().ConfigureAwait(false);
        return result.Select(x => x.GetReadmodel()).ToList();
    }

    /// <summary>
    /// Links the root's storage entity to its drive. storageEntity is dereferenced with !, so it
    /// must be non-null whenever the model carries a drive.
    /// </summary>
    protected override async Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainStorageRoot model,
        UserRootStorageModel? storageEntity)
    {
        var domainDrive = model.Drive;
        // A drive with Id 0 is new. It is added to this same context and set on the navigation
        // property, so it is saved together with the root.
        if (domainDrive is { Id: 0 })
        {
            var result = await context.UserDriveStorage.AddAsync(new UserDriveStorageModel(domainDrive))
                .ConfigureAwait(false);
            storageEntity!.Drive = result.Entity;
            domainDrive.Id = result.Entity.Id;
        }

        // For a drive that already has an Id, only the foreign key is set and no drive entity is
        // attached.
        if (domainDrive != null && domainDrive.Id != 0)
        {
            storageEntity!.DriveId = domainDrive.Id;
        }
    }

    protected override UserRootStorageModel CreateNewEntity(DomainStorageRoot model)
    {
        return new UserRootStorageModel(model);
    }

    protected override DbSet<UserRootStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.UserRootStorage;
    }

    protected override IQueryable<UserRootStorageModel> GetMainTableQueryable(DbSet<UserRootStorageModel> dbSet)
    {
        // Includes Drive so that loaded roots carry their drive; the update query below does the
        // same.
        return dbSet.Include(x => x.Drive).AsQueryable();
    }

    protected override IQueryable<UserRootStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        return GetMainStorageTable(context).Include(x => x.Drive);
    }

    protected override Task PopulatePlaceholders(HyperContext context, DomainStorageRoot model,
        UserRootStorageModel? databaseEntity)
    {
        return Task.CompletedTask;
    }
}
