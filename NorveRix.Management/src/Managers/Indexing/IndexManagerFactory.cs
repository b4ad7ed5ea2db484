/*
 * Resolves the index manager for a requested provider and data type from every IIndexManager the
 * container injects. It is registered as a singleton, so the list is copied from the array once.
 */
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.Indexing;

[AutomaticContainerRegistration(typeof(IIndexManagerFactory), ServiceReuse.Singleton)]
public class IndexManagerFactory : IIndexManagerFactory
{
    private readonly List<IIndexManager> _availableIndexManagers;

    public IndexManagerFactory(IIndexManager[] indexManagers)
    {
        _availableIndexManagers = new List<IIndexManager>(indexManagers);
    }

    public IIndexManager? GetManager(DataProviders provider, DataTypes type)
    {
        // Returns the first manager in injection order whose provider and type both match, or null
        // when none does.
        return _availableIndexManagers.Find(x => x.Provider == provider && x.DataType == type);
    }
}
