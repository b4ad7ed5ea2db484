using System.Diagnostics;
using System.Runtime.CompilerServices;
using AnidbUdpServer;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Enumerations;
using MisakaNetwork.TransferModels.Unified;
using MisakaNetworkServer;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.MisakaNetwork;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Images;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Settings.BatchRetrieval;
using VaraniumSharp.DependencyInjection;
using Xunit;
using DataProviders = NorveRix.Models.Enumerations.DataProviders;
using MisakaProvider = MisakaNetwork.TransferModels.Enumerations.DataProviders;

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

    [Fact]
    public async Task StartUpSyncStoresWhatWasUpdatedSinceTheLastSync()
    {
        var updated = new DateTime(2024, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        var data = new MisakaNetworkData
        {
            Anime = [Anime(21, MisakaProvider.AniList, "Alpha", updated), Anime(22, MisakaProvider.AniList, "Before the first sync", new DateTime(2011, 1, 1)),
                Anime(1, MisakaProvider.Anidb, "Arufa", updated)],
            Characters = [new UnifiedCharacterData { Id = 31, Provider = MisakaProvider.AniList, Name = "Kuroko", LastUpdate = updated }],
            Seiyuu = [new UnifiedSeiyuuData { Id = 41, Provider = MisakaProvider.AniList, Name = "Satou", LastUpdate = updated }],
            Titles = [new AnidbAnimeTitles { Id = 1, LastUpdate = updated, Titles = [new AnidbAnimeTitle { Title = "Arufa", Type = "main", Language = "x-jat" }] }],
            Mappings = [Mapping(21, 1, "Alpha", updated)],
            Images = [Image(21, MisakaProvider.AniList, UnifiedType.Anime, updated), Image(31, MisakaProvider.AniList, UnifiedType.Character, updated),
                Image(41, MisakaProvider.AniList, UnifiedType.Seiyuu, updated), Image(1, MisakaProvider.Anidb, UnifiedType.Anime, updated)]
        };
        await using var misaka = await MisakaNetworkHost.StartAsync(data);
        var container = await StartAsync(misaka);
        var repositories = container.Resolve<IRepositoryManager>();
        var images = repositories.RetrieveRepository<IImageRepository, ImageData>();

        // The sync starts once the hub connection is up.
        await SignInAsync(container);
        await WaitForAsync(async () =>
            await repositories.RetrieveAnimeRepository(DataProviders.AniList).GetByIdAsync(21) is { Title: "Alpha" } &&
            await repositories.RetrieveAnimeRepository(DataProviders.Anidb).GetByIdAsync(1) is { Title: "Arufa" } &&
            await repositories.RetrieveCharacterRepository(DataProviders.AniList).GetByIdAsync(31) is { Name: "Kuroko" } &&
            await repositories.RetrieveSeiyuuRepository(DataProviders.AniList).GetByIdAsync(41) is { Name: "Satou" } &&
            (await ((IAnidbAnimeRepository)repositories.RetrieveAnimeRepository(DataProviders.Anidb)).GetTitlesByIdAsync(1))?.Titles.Count == 1 &&
            (await repositories.RetrieveAnimeMappingRepository().GetMappingsForMultipleAnidbIdsAsync([1])).GetValueOrDefault(1)?.Count == 1 &&
            (await images.GetIdsUpdatedAfterDateAsync(DateTime.MinValue, DataProviders.AniList, DataTypes.Anime)).Count == 1 &&
            (await images.GetIdsUpdatedAfterDateAsync(DateTime.MinValue, DataProviders.AniList, DataTypes.Character)).Count == 1 &&
            (await images.GetIdsUpdatedAfterDateAsync(DateTime.MinValue, DataProviders.AniList, DataTypes.Seiyuu)).Count == 1 &&
            (await images.GetIdsUpdatedAfterDateAsync(DateTime.MinValue, DataProviders.Anidb, DataTypes.Anime)).Count == 1);

        Assert.Null(await repositories.RetrieveAnimeRepository(DataProviders.AniList).GetByIdAsync(22));
        var mapping = (await repositories.RetrieveAnimeMappingRepository().GetMappingsForMultipleAnidbIdsAsync([1]))[1][0];
        Assert.Equal((21, "1-12", true), (mapping.ProviderId, mapping.AnidbEpisodes, mapping.IsSynchronized));
        // The next sync asks for what changed after this one.
        var options = container.Resolve<ISettingManager>().LoadSettings<BatchRetrievalOptions>(BatchRetrievalOptions.SettingName);
        Assert.True(options.AniListAnimeLastUpdate > updated && options.AnidbTitlesLastUpdate > updated && options.AniListMappingLastUpdate > updated);
    }

    [Fact]
    public async Task LocalMappingsArePushed()
    {
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData());
        var container = await StartAsync(misaka);
        var mappings = container.Resolve<IRepositoryManager>().RetrieveAnimeMappingRepository();
        var local = new DomainAnimeMapping(25, DataProviders.AniList, EditState.Changed)
        {
            AnidbId = 5, AnidbEpisodes = "1-3", ProviderEpisodes = "1-3", AnidbEpisodeType = "Normal", ProviderEpisodeType = "TV", MappingType = MappingTypes.Manual
        };
        Assert.True(await mappings.BatchAddOrUpdateAsync([local]));
        Assert.Equal([25], await mappings.GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders.AniList));

        // The push follows the start-up sync once the hub connection is up.
        await SignInAsync(container);
        await WaitForAsync(() => Task.FromResult(misaka.Data.Mappings.Count == 1));
        var pushed = misaka.Data.Mappings[0];
        Assert.Equal((MisakaProvider.AniList, 25, 5, "1-3"), (pushed.Provider, pushed.ProviderId, pushed.MappingDetails[0].AnidbId, pushed.MappingDetails[0].AnidbEpisodes));
        await WaitForAsync(async () => (await mappings.GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders.AniList)).Count == 0);
    }

    private static UnifiedAnimeData Anime(int id, MisakaProvider provider, string title, DateTime updated) =>
        new() { Id = id, Provider = provider, Title = title, Episodes = 12, LastUpdate = updated, RetrievalStrategy = RetrievalStrategy.Fresh };

    private static UnifiedImage Image(int entryId, MisakaProvider provider, UnifiedType type, DateTime updated) =>
        new() { Id = entryId, EntryId = entryId, Provider = provider, DataType = type, ImageFound = true, LastUpdate = updated, Data = [0xFF, 0xD8, 0xFF, (byte)entryId] };

    private static UnifiedAnimeMapping Mapping(int aniListId, int anidbId, string title, DateTime updated) => new()
    {
        Provider = MisakaProvider.AniList, ProviderId = aniListId, UpdateDate = updated,
        MappingDetails = [new UnifiedMappingDetail { AnidbId = anidbId, AnidbEpisodeType = "Normal", AnidbEpisodes = "1-12", ProviderEpisodes = "1-12",
            ProviderEpisodeType = "TV", AnidbTitle = title, ProviderTitle = title, MappingGuid = Guid.NewGuid(), UpdateDate = updated }]
    };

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

    private static Task WaitForAsync(Func<bool> condition) => WaitForAsync(() => Task.FromResult(condition()));

    private static async Task WaitForAsync(Func<Task<bool>> condition, int seconds = 30)
    {
        var watch = Stopwatch.StartNew();
        while (!await condition())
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
