using System.Diagnostics;
using System.Runtime.CompilerServices;
using AnidbUdpServer;
using MisakaNetwork.TransferModels.Unified;
using MisakaNetworkServer;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.MisakaNetwork;
using NorveRix.Models.Enumerations;
using VaraniumSharp.DependencyInjection;
using Xunit;

namespace NorveRix.Tests;

/// <summary>
///     The jobs that run through outside servers and programs, each with their stand-ins under stubs/ started here.
/// </summary>
public class StandInTests
{
    [Fact]
    public async Task SignInYieldsATokenTheHubAccepts()
    {
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData(), signIn: new SignInOptions { Username = "Misaka" });
        var container = await StartAsync(misaka);

        var tokens = container.Resolve<IXeTokenManager>();
        Assert.NotNull(await SignInAsync(container));
        Assert.Equal("Misaka", tokens.Username);
        Assert.True(tokens.CanLogOut);
        Assert.Equal(NetworkStatus.Connected, container.Resolve<NetworkConnectionMonitor>().Status);
        Assert.Empty(await container.Resolve<IMisakaNetworkManager>()
            .InvokeMethodOnHubAsync<List<int>>("RetrieveUpdatedTitleIds", DateTime.MinValue));
    }

    [Fact]
    public async Task RefusedSignInIsReported()
    {
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData(), signIn: new SignInOptions { RefuseSignIn = true });
        var container = await StartAsync(misaka);

        var tokens = container.Resolve<IXeTokenManager>();
        Assert.Null(await SignInAsync(container));
        Assert.True(tokens.RequiresAuthentication);
        Assert.False(tokens.CanLogOut);
        Assert.Equal(NetworkStatus.NoToken, container.Resolve<NetworkConnectionMonitor>().Status);
    }

    /// <summary>
    ///     Signs in as the desktop app does: through the browser (the stand-in below), then connects to the hub.
    /// </summary>
    private static async Task<VaraniumSharp.Oidc.Models.TokenData?> SignInAsync(ContainerSetup container)
    {
        var tokens = container.Resolve<IXeTokenManager>();
        await tokens.PopulateDataAsync();
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", BrowserFolder + Path.PathSeparator + path);
        try
        {
            // A token acquired makes the Misaka Network manager connect.
            var token = await tokens.RetrieveTokenAsync();
            var monitor = container.Resolve<NetworkConnectionMonitor>();
            await WaitForAsync(() => monitor.Status == (token is null ? NetworkStatus.NoToken : NetworkStatus.Connected));
            return token;
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    /// <summary>
    ///     The browser the sign-in opens (found as xdg-open): follows the sign-in page's redirect back to the app.
    /// </summary>
    private static readonly string BrowserFolder = CreateBrowser();

    private static string CreateBrowser()
    {
        var folder = TestStart.NewFolder();
        var browser = Path.Combine(folder, "xdg-open");
        File.WriteAllText(browser, "#!/bin/sh\nexec python3 -c 'import sys, urllib.request; urllib.request.urlopen(sys.argv[1], timeout=20).read()' \"$1\"\n");
        File.SetUnixFileMode(browser, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return folder;
    }

    private static Task<ContainerSetup> StartAsync(MisakaNetworkHost? misaka = null, AnidbUdpHost? anidb = null) =>
        TestStart.StartAsync(TestStart.NewFolder(), container =>
        {
            if (misaka is not null)
            {
                UrlPathBuilder.MisakaNetworkUrl = misaka.Url;
                UrlPathBuilder.AuthenticationAuthorityUrl = misaka.Url + "/";
            }

            if (anidb is not null)
            {
                AnidbSettings.AnidbPort = anidb.Port;
            }

            container.RegisterInstance<IComputerIdAssistant>(new FixedComputerId());
            container.RegisterInstance<IEncryptionAssistant>(new PlainEncryption());
        });

    private static async Task WaitForAsync(Func<bool> condition, int seconds = 20)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(seconds), "Timed out");
            await Task.Delay(100);
        }
    }

    /// <summary>
    ///     In place of the WMI fingerprint (Windows only).
    /// </summary>
    private sealed class FixedComputerId : IComputerIdAssistant
    {
        public string GetFingerprint => "TESTHOST";
    }

    /// <summary>
    ///     In place of DPAPI (Windows only): the data as it is.
    /// </summary>
    private sealed class PlainEncryption : IEncryptionAssistant
    {
        public string DecryptUserData(string data, [CallerMemberName] string caller = "") => data;

        public string EncryptUserData(string data, [CallerMemberName] string caller = "") => data;
    }
}
