using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     A database entry whose data comes from one data provider.
/// </summary>
public interface IProviderEntity : IDatabaseEntity
{
    DataProviders Provider { get; }
}
