/*
 * Exposes as read-only properties the data type, provider and content type that a batch handler
 * works on.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Managers;

public interface IBatchHandlerBase
{
    DataTypes DataType { get; }
    DataProviders Provider { get; }
    ContentType ContentType { get; }
}
