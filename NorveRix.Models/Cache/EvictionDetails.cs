using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Cache;

/// <summary>
///     An entry a cache evicted, handed to those that hold references through it.
/// </summary>
public sealed class EvictionDetails
{
    public EvictionDetails(int entryId, DataProviders provider, DataTypes dataType, object removedEntry)
    {
        EntryId = entryId;
        Provider = provider;
        DataType = dataType;
        RemovedEntry = removedEntry;
    }

    public DataTypes DataType { get; }

    public int EntryId { get; }

    public DataProviders Provider { get; }

    public object RemovedEntry { get; }
}
