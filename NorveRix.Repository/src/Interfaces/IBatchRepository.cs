/*
 * Extends IRepository with a bulk add-or-update from a list, a bulk fetch by ids, and the ids of
 * entities updated after a given date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Interfaces;

namespace NorveRix.Repository.Interfaces;

public interface IBatchRepository<T> : IRepository<T> where T : class, IDatabaseEntity
{

    Task<bool> BatchAddOrUpdateAsync(IList<T> models);
    Task<IEnumerable<T>> GetBatchAsync(IEnumerable<int> ids);
    Task<List<int>> GetIdsUpdatedAfterAsync(DateTime dateToCheck);
}
