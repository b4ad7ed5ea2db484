using NorveRix.Database.Interfaces;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Assistants.PathBuilder;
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

    public static Task<ContainerSetup> StartAsync(string folder, Action<ContainerSetup>? registerOverrides = null)
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        // Each start leaves its queue consumers (index managers, the AniDB UDP queue) holding a pool thread for the
        // life of the process: the program starts once, the tests many times, so the pool gets room for them.
        ThreadPool.GetMinThreads(out var workerThreads, out var completionPortThreads);
        ThreadPool.SetMinThreads(workerThreads + 8, completionPortThreads);
        // No outside server is called: tests that need one start its stand-in and point these at it.
        UrlPathBuilder.MisakaNetworkUrl = "http://127.0.0.1:9";
        UrlPathBuilder.AuthenticationAuthorityUrl = "http://127.0.0.1:9/";
        AnidbSettings.AnidbServer = "127.0.0.1";
        AnidbSettings.AnidbPort = 9;
        AnidbSettings.LocalPort = 0;
        return Bootstrapper.StartAsync(x =>
        {
            x.Register(typeof(IHyperContextFactory), typeof(SqliteHyperContextFactory), ServiceReuse.Singleton);
            registerOverrides?.Invoke(x);
        });
    }
}

/// <summary>
///     In place of the WMI fingerprint (Windows only), for the computer-specific settings.
/// </summary>
internal sealed class FixedComputerId : IComputerIdAssistant
{
    public string GetFingerprint => "TESTHOST";
}
