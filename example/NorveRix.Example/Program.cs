using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Start;

// The configuration directory lies under LocalApplicationData, which follows XDG_DATA_HOME here.
var folder = Path.GetFullPath(args.Length > 0 ? args[0] : "run");
Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);

var container = await Bootstrapper.StartAsync();

Console.WriteLine($"Configuration file: {container.Resolve<IConfigPathBuilder>().ConfigFilePath}");
Console.WriteLine($"Data path: {container.Resolve<DataPathHelper>().BasePath}");
