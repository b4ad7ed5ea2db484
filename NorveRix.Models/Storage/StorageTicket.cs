using NorveRix.Models.Enumerations;
using NorveRix.Models.Shared;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.Storage;

/// <summary>
///     Stores one entry, or one batch of entries, through the save method it was given.
/// </summary>
public sealed class StorageTicket : TicketBase
{
    private readonly Func<IEntity, Task<bool>> _saveMethod;

    public StorageTicket(int entityId, string itemDescription, DataTypes dataType, DataProviders provider,
        IEntity entity, Func<IEntity, Task<bool>> saveMethod)
        : base(dataType, provider, itemDescription)
    {
        EntityId = entityId;
        Entity = entity;
        _saveMethod = saveMethod;
    }

    public IEntity Entity { get; }

    public int EntityId { get; }

    protected override Task<bool> ProcessAsync()
    {
        return _saveMethod(Entity);
    }
}
