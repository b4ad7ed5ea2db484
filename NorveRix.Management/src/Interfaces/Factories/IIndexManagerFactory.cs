/*
 * Returns an IIndexManager chosen by a data provider and data type pair.
 */
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Factories;

public interface IIndexManagerFactory
{
    IIndexManager GetManager(DataProviders provider, DataTypes type);
}
