namespace NorveRix.Repository.Utilities;

using NorveRix.Database.Interfaces;
using NorveRix.Models.Interfaces;
using Microsoft.EntityFrameworkCore;

/// <summary>
/// Utility class for retrieving storage models for a list of entities and providing placeholders
/// </summary>
public static class PlaceholderBuilder<T, TX>
    where T : class, IStorageModel<TX>
    where TX : class, IDatabaseEntity
{
    /// <summary>
    /// Retrieves storage models for given ids and creates placeholders if there is no data in db
    /// </summary>
    public static async Task<IList<T>> GetOrCreatePlaceholdersAsync(IQueryable<T> contextQuery,
                                                                    DbSet<T> context,
                                                                    IList<int> entityIds,
                                                                    Func<int, T> createStorageModelFunc)
    {
        // Only ids present in entityIds are loaded, so the result holds at most one entry per
        // requested id (duplicates in entityIds are dropped by Except below).
        var dbEntities = await contextQuery
                               .Where(x => entityIds.Contains(x.Id))
                               .ToListAsync()
                               .ConfigureAwait(false);

        // check for new entries and add them to the entities and db
        var existingEntityIds = dbEntities.Select(x => x.Id);
        var idsToAdd          = entityIds.Except(existingEntityIds);

        // FindAsync checks the change tracker before the database, so entities already added to
        // this context but not yet saved are picked up here rather than created twice.
        foreach(var id in idsToAdd)
        {
            // check if the currently generating ChangeContext contains the item
            var existingEntry = await context.FindAsync(id)
                                             .ConfigureAwait(false);

            // FindAsync returns null when the id is neither tracked nor stored; those ids fall
            // through to placeholder creation.
            if(existingEntry != null)
            {
                dbEntities.Add(existingEntry);
            }
        }

        // check for new additions and retrieve those entities as well
        var foundEntityIds = dbEntities.Select(x => x.Id);
        // Recomputed after the tracker lookup so only ids still absent anywhere get a placeholder.
        var idsStillMissing          = entityIds.Except(foundEntityIds);

        foreach(var id in idsStillMissing)
        {
            // Placeholders are only added to the context, not saved; the caller must save the
            // context for them to be persisted.
            var placeholder = createStorageModelFunc(id);

            await context.AddAsync(placeholder)
                         .ConfigureAwait(false);

            dbEntities.Add(placeholder);
        }

        // Order is database results, then tracked finds, then placeholders, not the order of
        // entityIds.
        return dbEntities;
    }

    /// <summary>
    /// Retrieves storage models for given ids and creates placeholders if there is no data in db or list
    /// </summary>
    public static async Task<IList<T>> GetOrCreatePlaceholdersAsync(IQueryable<T> contextQuery,
                                                                    DbSet<T> context,
                                                                    IList<T>? preloadedList,
                                                                    IList<int> entityIds,
                                                                    Func<int, T> createStorageModelFunc)
    {
        // Without a preloaded list, the database and change tracker are searched instead.
        if (preloadedList == null)
        {
            return await GetOrCreatePlaceholdersAsync(contextQuery, context, entityIds, createStorageModelFunc);
        }

        // Get the characters from the passed list
        var dbEntities = preloadedList.Where(x => entityIds.Contains(x.Id)).ToList();

        // check for new entries and add them to the animes and db
        var existingEntityIds = dbEntities.Select(x => x.Id);
        // Except also removes duplicate ids, so each missing id gets exactly one placeholder.
        var idsToAdd          = entityIds.Except(existingEntityIds);

        foreach (var id in idsToAdd)
        {
            var placeholder = createStorageModelFunc(id);

            await context.AddAsync(placeholder)
                         .ConfigureAwait(false);

            // Adding to the shared preloaded list lets later calls with the same list reuse this
            // placeholder instead of creating another for the same id.
            preloadedList.Add(placeholder);
            dbEntities.Add(placeholder);
        }

        return dbEntities;
    }
}
