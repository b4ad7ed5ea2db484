// Stand-in for VaraniumSharp's ICacheBase (VaraniumSharp is not served here).
namespace VaraniumSharp.Interfaces.Caching;

public interface ICacheBase<T> where T : class, ICacheEntry
{
    /// <summary>
    ///     Returns the entry for the id from the cache, loading it on a miss; null when it does not exist.
    /// </summary>
    Task<T?> RetrieveEntryItemAsync(int id);

    /// <summary>
    ///     Returns the entries that exist for the ids, in the order of the ids; missing ones are loaded in one batch.
    /// </summary>
    Task<List<T>> RetrieveEntryItemsAsync(List<int> ids);

    Task<bool> SaveReadmodelAsync(IEntity entry);

    Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries);
}
