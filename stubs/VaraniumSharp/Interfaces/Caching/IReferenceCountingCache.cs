// Stand-in for VaraniumSharp's IReferenceCountingCache (VaraniumSharp is not served here).
namespace VaraniumSharp.Interfaces.Caching;

/// <summary>
///     A cache that counts one reference for every entry it hands out and evicts only entries nobody holds.
/// </summary>
public interface IReferenceCountingCache<T> : ICacheBase<T> where T : class, ICacheEntry
{
    /// <summary>
    ///     Drops one reference to the entry with the id.
    /// </summary>
    void EntryNoLongerUsed(int id);
}
