/*
 * Stores ImageData in batches, with each entry scoped by DataProviders and DataTypes. It fetches,
 * deletes and finds entries updated after a date per provider, and can delete a set of entry ids
 * for one provider and data type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Enumerations;

using NorveRix.Models.Images;

namespace NorveRix.Repository.Interfaces.Images;

public interface IImageRepository : IBatchRepository<ImageData>
{
    Task BatchDeleteEntriesAsync(DataProviders provider, DataTypes dataType, IEnumerable<int> entryIds);
    /// <summary>
    /// Synchronous counterpart of DeleteAllEntriesForProviderAsync, taking the same provider
    /// parameter.
    /// </summary>
    void DeleteAllEntriesForProvider(DataProviders provider);
    Task DeleteAllEntriesForProviderAsync(DataProviders provider);
    Task<List<ImageData>> GetAllDataForProviderAsync(DataProviders provider);
    Task<ImageData> GetDataForProviderAsync(int entryId, DataProviders provider, DataTypes dataType);
    Task<List<int>> GetIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider, DataTypes dataType);
}
