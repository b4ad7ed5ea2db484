/*
 * Builds insert, update and delete queues by comparing incoming domain anime mappings with stored
 * rows, then writes them in bulk. UpdateMappingEntriesAsync fills the queues, so it must run
 * before HandleDatabaseBatchUpdateAsync. That method flushes the queues and copies the new rows'
 * Ids back onto the domain models by MappingGuid.
 */
using NorveRix.Database;
using NorveRix.Database.AnimeMapping;
using NorveRix.Database.Context;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Settings;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using N.EntityFrameworkCore.Extensions;
using System.Collections.Concurrent;

namespace NorveRix.Repository.AnimeMapping;

public class MappingChanges(HyperContext context, IPerformanceManager performanceManager, Func<DomainAnimeMapping, AnimeMappingStorageModel> createNewEntity, Func<HyperContext, DomainAnimeMapping, AnimeMappingStorageModel, Task> populatePlaceholders)
{
    private List<AnimeMappingStorageModel> EntriesToRemove { get; } = [];

    private List<AnimeMappingStorageModel> NewEntries { get; } = [];

    private List<AnimeMappingStorageModel> UpdatedEntries { get; } = [];

    /// <summary>
    /// models must hold a mapping for every queued new entry's MappingGuid, because First throws
    /// when none matches.
    /// </summary>
    public async Task HandleDatabaseBatchUpdateAsync(IList<DomainAnimeMapping> models)
    {
        await context.BulkInsertAsync(NewEntries).ConfigureAwait(false);
        await context.BulkUpdateAsync(UpdatedEntries).ConfigureAwait(false);
        await context.BulkDeleteAsync(EntriesToRemove).ConfigureAwait(false);

        // Each inserted entry's Id, as it stands after the bulk insert, goes to the model with the
        // same MappingGuid.
        Parallel.ForEach(NewEntries, performanceManager.GetParallelOptionsForMaxThreads(CancellationToken.None),
            entry => { models.First(x => x.MappingGuid == entry.MappingGuid).Id = entry.Id; });

        // Models still at Id 0 get a second lookup; a model with no matching new entry stays at 0.
        foreach (var model in models.Where(x => x.Id == 0))
        {
            var entry = NewEntries.Find(x => x.MappingGuid == model.MappingGuid);
            if (entry is not null) model.Id = entry.Id;
        }
    }

    public async Task UpdateMappingEntriesAsync(List<DomainAnimeMapping> updatedEntries,
        List<AnimeMappingStorageModel> databaseMappings)
    {
        foreach (var mapping in updatedEntries)
        {
            List<DomainAnimeMapping> itemsToRemove = [];

            var hasMatch = false;

            // The scan stops at the first stored row for which either side is chosen; a result
            // equal to neither moves on to the next row.
            foreach (var dbItem in databaseMappings)
            {
                var dbModel = dbItem.GetReadmodel();

                var correctItem = mapping.SelectCorrectItemFromMatchingPair(dbModel);

                if (correctItem == mapping)
                {
                    // we have no choice than to remove these,
                    // because otherwise when an AnimeSeries is deleted,
                    // the new entry will be assigned a new db id,
                    // but in the DomainAnimeMapping those db ids will keep pointing to the deleted series
                    itemsToRemove.Add(dbModel);

                    await PopulateTitlesAsync(context, mapping).ConfigureAwait(false);

                    dbItem.Update(mapping);
                    UpdatedEntries.Add(dbItem);
                    hasMatch = true;
                    break;
                }

                // The stored side wins, so the row stays unchanged and nothing is queued.
                if (correctItem == dbModel)
                {
                    itemsToRemove.Add(dbModel);
                    hasMatch = true;
                    break;
                }
            }

            if (!hasMatch)
            {
                // insert new mapping
                await PopulateTitlesAsync(context, mapping).ConfigureAwait(false);

                var entry = createNewEntity(mapping);
                NewEntries.Add(entry);
                // The placeholder callback gets the same context, the mapping and its freshly
                // created row.
                await populatePlaceholders.Invoke(context, mapping, entry).ConfigureAwait(false);
            }

            // The paired row is found again by Id and dropped from databaseMappings, so later
            // mappings skip it and it escapes deletion.
            foreach (var dbItem in itemsToRemove.Select(item =>
                         databaseMappings.First(x => x.Id == item.Id))) databaseMappings.Remove(dbItem);
        }

        // Stored rows that no incoming mapping claimed are queued for deletion.
        EntriesToRemove.AddRange(databaseMappings);
    }

    private static async Task PopulateTitlesAsync(HyperContext context, DomainAnimeMapping model)
    {
        var anidbTitle = await context.AnidbAnimeStorage
            .Where(x => x.Id == model.AnidbId).Select(x => x.Title)
            .FirstOrDefaultAsync().ConfigureAwait(false);

        var aniListTitle = await context.AniListAnimeStorage
            .Where(x => x.Id == model.ProviderId).Select(x => x.Title)
            .FirstOrDefaultAsync().ConfigureAwait(false);

        // A title missing from either table becomes Unknown rather than null.
        model.AnidbTitle = anidbTitle ?? StaticStrings.Unknown;
        model.ProviderTitle = aniListTitle ?? StaticStrings.Unknown;
    }
}
