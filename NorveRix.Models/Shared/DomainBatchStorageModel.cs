using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.Shared;

/// <summary>
///     Several entries stored in one storage ticket.
/// </summary>
public sealed class DomainBatchStorageModel : IEntity
{
    public DomainBatchStorageModel(List<IEntity> entries)
    {
        Entries = entries;
    }

    public List<IEntity> Entries { get; }

    public int Id => 0;
}
