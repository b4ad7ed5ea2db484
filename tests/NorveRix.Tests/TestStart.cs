using NorveRix.Database.Interfaces;
using NorveRix.Start;
using SqlServerStandIn;
using VaraniumSharp.Enumerations;
using VaraniumSharp.DependencyInjection;
using Xunit;

// The start reads its folder from the process environment, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorveRix.Tests;

/// <summary>
///     Does what the example does: the start on the SQLite stand-in, with its configuration directory in a fresh folder.
/// </summary>
internal static class TestStart
{
    public static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "norverix-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static Task<ContainerSetup> StartAsync(string folder)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        return Bootstrapper.StartAsync(x => x.Register(typeof(IHyperContextFactory), typeof(SqliteHyperContextFactory), ServiceReuse.Singleton));
    }
}
