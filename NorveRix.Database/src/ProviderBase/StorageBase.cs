/*
 * Holds the columns shared by every provider storage model. Provider is fixed by the primary
 * constructor and readable only by subclasses, and Json defaults to empty.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Database.ProviderBase;

public abstract class StorageBase(DataProviders provider)
{
    public int Id { get; protected set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; protected set; }

    public string Json { get; protected set; } = string.Empty;

    public DateTime LastUpdate { get; protected set; }

    protected DataProviders Provider { get; } = provider;
}
