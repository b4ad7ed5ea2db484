/*
 * Singleton that holds the database connection string. The string stays empty until Configure
 * copies XeDatabaseConnectionString from a Configuration, and each later call replaces it.
 */
using NorveRix.Settings.JsonConfiguration;

using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Settings.Database;

[AutomaticContainerRegistration(typeof(DatabaseOptions), ServiceReuse.Singleton)]
public sealed class DatabaseOptions
{
    public DatabaseOptions()
    {
        ConnectionString = string.Empty;
    }

    public string ConnectionString { get; private set; }

    public void Configure(Configuration configuration)
    {
        ConnectionString = configuration.XeDatabaseConnectionString;
    }
}
