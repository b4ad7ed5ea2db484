using Microsoft.EntityFrameworkCore;
using NorveRix.Database.Interfaces;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Start;
using SqlServerStandIn;
using VaraniumSharp.Enumerations;

// The configuration directory lies under LocalApplicationData, which follows XDG_DATA_HOME here.
var folder = Directory.CreateDirectory(Path.GetFullPath(args.Length > 0 ? args[0] : "run")).FullName;
Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);

// The outside servers are reached at this machine, where their stand-ins under stubs/ run.
UrlPathBuilder.MisakaNetworkUrl = "http://127.0.0.1:5000";
UrlPathBuilder.AuthenticationAuthorityUrl = "http://127.0.0.1:5000/";
AnidbSettings.AnidbServer = "127.0.0.1";

// SQL Server can't run here: the database is served on SQLite instead.
var container = await Bootstrapper.StartAsync(x => x.Register(typeof(IHyperContextFactory), typeof(SqliteHyperContextFactory), ServiceReuse.Singleton));

Console.WriteLine($"Configuration file: {container.Resolve<IConfigPathBuilder>().ConfigFilePath}");
Console.WriteLine($"Data path: {container.Resolve<DataPathHelper>().BasePath}");
using var context = container.Resolve<IHyperContextFactory>().CreateHyperContext();
var tables = context.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table' ORDER BY name").ToList();
Console.WriteLine($"Database: {context.Database.GetDbConnection().DataSource}, {tables.Count} tables: {string.Join(", ", tables)}");

// As the desktop app does when it closes.
Bootstrapper.Shutdown(container);
