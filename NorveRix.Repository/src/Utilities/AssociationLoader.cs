/*
 * Loads the entities whose Id is in a list, querying at most batchSize ids at a time and
 * concatenating the results in batch order.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Models.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace NorveRix.Repository.Utilities;

public static class AssociationLoader<T, TX> where T : class, IStorageModel<TX> where TX : class, IDatabaseEntity
{
    public static async Task<List<T>> LoadAssociatedEntriesAsync(IQueryable<T> context, IList<int> entryIds, int batchSize)
    {
        var output = new List<T>();
        // For example, 250 ids with batchSize 100 give 3 batches of 100, 100 and 50. 200 ids also
        // give 3 batches, the last with no ids. A batchSize of 0 throws on the division.
        var batches = (entryIds.Count / batchSize) + 1;
        for(var i = 0; i < batches; i++)
        {
            var idsToFetch = entryIds.Skip(batchSize * i).Take(batchSize);
            var batch = await context.Where(x => idsToFetch.Contains(x.Id)).ToListAsync().ConfigureAwait(false);
            output.AddRange(batch);
        }
        
        return output;
    }
}
