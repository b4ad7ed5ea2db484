using System;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Interfaces.Assistants;

/// <summary>
/// Defines the contract for DataMigrationWorkers
/// </summary>
[AutomaticConcretionContainerRegistration]
public interface IDataMigrationWorker
{
    /// <summary>
    /// Returns an ID which identifies what migration this DataMigrationWorker implements
    /// </summary>
    Guid MigrationId { get; }

    /// <summary>
    /// Runs the migration
    /// </summary>
    /// <returns><c>true</c> if the migration was successful; otherwise <c>false</c></returns>
    Task<bool> RunMigrationAsync();
}
