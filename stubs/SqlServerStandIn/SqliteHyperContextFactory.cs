// Stand-in for SQL Server (LocalDB), which can't run here: serves HyperContext on a SQLite file under
// DataPathHelper.DefaultDatabasePath. Registered in place of HyperContextFactory by the example and the tests.
using Microsoft.EntityFrameworkCore;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Settings.DataPaths;

namespace SqlServerStandIn;

public sealed class SqliteHyperContextFactory : IHyperContextFactory
{
    private const string DatabaseFile = "NorveRixDatabase.db";
    private readonly DataPathHelper _dataPathHelper;

    public SqliteHyperContextFactory(DataPathHelper dataPathHelper)
    {
        _dataPathHelper = dataPathHelper;
    }

    public HyperContext CreateHyperContext()
    {
        Directory.CreateDirectory(_dataPathHelper.DefaultDatabasePath);
        var file = Path.Combine(_dataPathHelper.DefaultDatabasePath, DatabaseFile);
        // A write that meets another's lock waits up to the timeout instead of failing at once.
        var options = new DbContextOptionsBuilder<HyperContext>().UseSqlite($"Data Source={file};Default Timeout=30").Options;
        return new HyperContext(options);
    }
}
