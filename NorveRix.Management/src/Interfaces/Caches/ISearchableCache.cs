/*
 * Adds text search, a query for ids updated after a date per provider, and a CanSearch flag with a
 * bool event to a reference-counted cache of ICacheEntry classes.
 */
using NorveRix.Models.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface ISearchableCache<TX> : IReferenceCountingCache<TX> where TX : class, ICacheEntry
{
    event EventHandler<bool>? CanSearchChanged;
    bool CanSearch { get; }
    Task<List<int>> GetIdsUpdatedAfterAsync(DateTime dateToCheck, DataProviders provider);
    Task<List<TX>> SearchForEntriesAsync(string searchText);
}
