/*
 * Starts local Misaka Network and AniDB UDP hosts from the test projects and points the program at
 * them through the static URL and port settings in StartAsync. Each test signs in through a
 * shell-script browser placed on PATH, then polls with WaitForAsync until background work shows
 * its result in the repositories, on disk or in the hosts' data. That background work is the
 * start-up sync, the mapping push, the import or the playback. Video, AnidbFile, Anime and Mapping
 * build test data that agree with each other, so the AniDB host recognises the written files by
 * size and ED2K. StartImportAsync fixes the setup order: credentials, sign-in, waiting for the
 * synced mapping, roots, and then the import queue.
 */
using System.Diagnostics;
using System.IO.Hashing;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.CompilerServices;
using AnidbUdpServer;
using Microsoft.UI.Xaml;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Enumerations;
using MisakaNetwork.TransferModels.Unified;
using MisakaNetworkServer;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Dialog;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.MisakaNetwork;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.Images;
using NorveRix.Models.MediaPlayback;
using NorveRix.Models.Roots;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Settings.BatchRetrieval;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.MediaPlayback;
using SharpHash.Base;
using VaraniumSharp.DependencyInjection;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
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
        // The host signs in whoever asks under the given username, which the token manager reports
        // back below.
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData(), signIn: new SignInOptions { Username = "Misaka" });
        var container = await StartAsync(misaka);

        var tokens = container.Resolve<IXeTokenManager>();
        // A non-null token shows that the browser round trip through the host's sign-in page
        // completed.
        Assert.NotNull(await SignInAsync(container));
        Assert.Equal("Misaka", tokens.Username);
        Assert.True(tokens.CanLogOut);
        Assert.Equal(NetworkStatus.Connected, container.Resolve<NetworkConnectionMonitor>().Status);
        // The data set is empty, so the hub answers with an empty list. The call succeeding shows
        // the hub accepts the token.
        Assert.Empty(await container.Resolve<IMisakaNetworkManager>()
            .InvokeMethodOnHubAsync<List<int>>("RetrieveUpdatedTitleIds", DateTime.MinValue));
    }

    [Fact]
    public async Task RefusedSignInIsReported()
    {
        // With RefuseSignIn set, the host's sign-in does not complete, so no token comes back.
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData(), signIn: new SignInOptions { RefuseSignIn = true });
        var container = await StartAsync(misaka);

        var tokens = container.Resolve<IXeTokenManager>();
        // SignInAsync waits for NoToken when the token is null, so this line returns only after
        // the monitor has settled.
        Assert.Null(await SignInAsync(container));
        Assert.True(tokens.RequiresAuthentication);
        Assert.False(tokens.CanLogOut);
        Assert.Equal(NetworkStatus.NoToken, container.Resolve<NetworkConnectionMonitor>().Status);
    }

    [Fact]
    public async Task StartUpSyncStoresWhatWasUpdatedSinceTheLastSync()
    {
        // Every item that should sync uses this one LastUpdate value. Anything dated earlier
        // counts as older than the first sync.
        var updated = new DateTime(2024, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        var alpha = Anime(21, MisakaProvider.AniList, "Alpha", updated);
        (alpha.Type, alpha.Status, alpha.DurationInMinutes, alpha.Season, alpha.EndDate) = ("TV", "Finished", 24, "Spring 2024", updated.AddDays(77));
        alpha.Genres = ["Action", "Comedy"];
        alpha.OtherTitles = new UnifiedAnimeTitles { English = ["Alpha!"], Japanese = ["アルファ"], Synonyms = ["A"] };
        alpha.Resources = new UnifiedAnimeResources { AniListMalId = 121, MalIds = [121] };
        alpha.ScreeningDates = [new UnifiedAiringSchedule { EpisodeNumber = 1, TimeStamp = updated }];
        alpha.Characters = [new UnifiedShortCharacterInformation { Id = 31, CharacterName = "Kuroko", CharacterType = "Main", Seiyuu = [Satou()] }];
        var kuroko = new UnifiedCharacterData
        {
            Id = 31, Provider = MisakaProvider.AniList, Name = "Kuroko", LastUpdate = updated, AnimeRoles = new() { [21] = "Main" }, Seiyuu = [Satou()],
            Animeography = [new UnifiedOgraphyEntry { Id = 21, Name = "Alpha", Provider = MisakaProvider.AniList, RoleType = "Main" }]
        };
        var satou = new UnifiedSeiyuuData
        {
            Id = 41, Provider = MisakaProvider.AniList, Name = "Satou", Language = "Japanese", LastUpdate = updated,
            Roles = [new UnifiedSeiyuuRole { AnimeId = 21, AnimeTitle = "Alpha", CharacterId = 31, CharacterName = "Kuroko", RoleType = "Main" }]
        };
        // Anime 22 is dated before the first sync and must be skipped. AniDB anime 1 and its
        // titles come in under the Anidb provider.
        var data = new MisakaNetworkData
        {
            Anime = [alpha, Anime(22, MisakaProvider.AniList, "Before the first sync", new DateTime(2011, 1, 1)), Anime(1, MisakaProvider.Anidb, "Arufa", updated)],
            Characters = [kuroko],
            Seiyuu = [satou],
            Titles = [new AnidbAnimeTitles { Id = 1, LastUpdate = updated, Titles = [new AnidbAnimeTitle { Title = "Arufa", Type = "main", Language = "x-jat" }] }],
            Mappings = [Mapping(21, 1, "Alpha", updated)],
            Images = [Image(21, MisakaProvider.AniList, UnifiedType.Anime, updated), Image(31, MisakaProvider.AniList, UnifiedType.Character, updated),
                Image(41, MisakaProvider.AniList, UnifiedType.Seiyuu, updated), Image(1, MisakaProvider.Anidb, UnifiedType.Anime, updated)]
        };
        // The host is disposed when the test ends, so that its port and server are released.
        await using var misaka = await MisakaNetworkHost.StartAsync(data);
        var container = await StartAsync(misaka);
        var repositories = container.Resolve<IRepositoryManager>();
        var images = repositories.RetrieveRepository<IImageRepository, ImageData>();

        // The sync starts once the hub connection is up.
        await SignInAsync(container);
        // Each stored item is waited on: anime, character, seiyuu, titles, the mapping and one
        // image for each provider and type. The sync writes them in the background, in no order
        // the test relies on.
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

        // Anime 22 is absent because its LastUpdate lies before the first sync.
        Assert.Null(await repositories.RetrieveAnimeRepository(DataProviders.AniList).GetByIdAsync(22));
        // Each arrives with every field the data set gave it.
        AssertCarried(alpha, await repositories.RetrieveAnimeRepository(DataProviders.AniList).GetByIdAsync(21));
        AssertCarried(kuroko, await repositories.RetrieveCharacterRepository(DataProviders.AniList).GetByIdAsync(31));
        AssertCarried(satou, await repositories.RetrieveSeiyuuRepository(DataProviders.AniList).GetByIdAsync(41));
        // [1][0] is the first mapping stored for AniDB id 1. That is the single mapping sent.
        var mapping = (await repositories.RetrieveAnimeMappingRepository().GetMappingsForMultipleAnidbIdsAsync([1]))[1][0];
        // Mappings that come from the hub are stored as already synchronized, so they are not
        // pushed back.
        Assert.Equal((21, "1-12", true), (mapping.ProviderId, mapping.AnidbEpisodes, mapping.IsSynchronized));
        // The next sync asks for what changed after this one.
        var options = container.Resolve<ISettingManager>().LoadSettings<BatchRetrievalOptions>(BatchRetrievalOptions.SettingName);
        // Every last-update mark moved past the data's timestamp, so the next sync asks only for
        // later changes.
        Assert.True(options.AniListAnimeLastUpdate > updated && options.AnidbTitlesLastUpdate > updated && options.AniListMappingLastUpdate > updated);
    }

    [Fact]
    public async Task LocalMappingsArePushed()
    {
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData());
        var container = await StartAsync(misaka);
        var mappings = container.Resolve<IRepositoryManager>().RetrieveAnimeMappingRepository();
        // EditState.Changed marks the mapping as a local edit, which puts it on the list of
        // unsynchronized mappings.
        var local = new DomainAnimeMapping(25, DataProviders.AniList, EditState.Changed)
        {
            AnidbId = 5, AnidbEpisodes = "1-3", ProviderEpisodes = "1-3", AnidbEpisodeType = "Normal", ProviderEpisodeType = "TV", MappingType = MappingTypes.Manual
        };
        // Once saved, id 25 is reported as not yet synchronized for AniList.
        Assert.True(await mappings.BatchAddOrUpdateAsync([local]));
        Assert.Equal([25], await mappings.GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders.AniList));

        // The push follows the start-up sync once the hub connection is up.
        await SignInAsync(container);
        // The host's data set gains the mapping when the push reaches the hub.
        await WaitForAsync(() => misaka.Data.Mappings.Count == 1);
        var pushed = misaka.Data.Mappings[0];
        // Provider, provider id, AniDB id and episode range all arrive as they were saved.
        Assert.Equal((MisakaProvider.AniList, 25, 5, "1-3"), (pushed.Provider, pushed.ProviderId, pushed.MappingDetails[0].AnidbId, pushed.MappingDetails[0].AnidbEpisodes));
        // After a successful push the mapping is marked synchronized, so the unsynchronized list
        // empties.
        await WaitForAsync(async () => (await mappings.GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders.AniList)).Count == 0);
    }

    [Fact]
    public async Task ImportedFolderEndsInTheLibraryAndAnUnknownFileGoesToAvDump()
    {
        // The series folder sits beside the drop zone, not inside it, so nothing is imported until
        // it is moved in.
        var (series, dropZone, library) = Folders();
        // Seeds 1, 2 and 3 give three different contents and therefore three different hashes.
        var known = new[] { Video(series, "[Group] Alpha - 01.mkv", 1), Video(series, "[Group] Alpha - 02.mkv", 2) };
        var unknown = Video(series, "Unknown.mkv", 3);
        // The AniDB host knows only the two known files, so the third one fails its UDP lookup.
        using var anidb = AnidbUdpHost.Start(new AnidbData { Files = [AnidbFile(known[0], 1), AnidbFile(known[1], 2)] });
        // The anime is older than the first sync, so the import fetches it; the mapping comes with the sync.
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData
        {
            Anime = [Anime(21, MisakaProvider.AniList, "Alpha", new DateTime(2011, 1, 1))], Mappings = [Mapping(21, 1, "Alpha", new DateTime(2024, 4, 1))]
        });
        // StartImportAsync returns only after both roots have been scanned, so the move below is
        // seen as a new folder in the drop zone.
        var container = await StartImportAsync(misaka, anidb, dropZone, library);
        var dropped = Path.Combine(dropZone, "Alpha");
        // Moving the folder in one step makes all three files appear in the drop zone at once.
        Directory.Move(series, dropped);

        var files = container.Resolve<IFileCache>();
        // The files are moved before their collection records are saved: wait for both.
        await WaitForAsync(async () => Directory.GetFiles(library, "*.mkv") is { Length: 2 } paths && anidb.MyList.Count == 2 &&
                                       (await Task.WhenAll(paths.Select(x => files.GetFileByPathAsync(library, Path.GetFileName(x))))).All(x => x.Item2 is not null));
        var imported = Directory.GetFiles(library, "*.mkv").Order().Select(Path.GetFileName).ToList();
        // The name starts with the romaji name, episode number, episode name and group from
        // AnidbFile. What follows the last bracket is not checked.
        Assert.StartsWith("Arufa - 1 - Episode 1 [Group][", imported[0]);
        Assert.StartsWith("Arufa - 2 - Episode 2 [Group][", imported[1]);
        foreach (var name in imported)
        {
            var (collection, entry) = await files.GetFileByPathAsync(library, name!);
            // The collection is AniList anime 21, reached from AniDB anime 1 through the synced
            // mapping.
            Assert.Equal((21, 1), (collection?.Id, entry?.KnownFile?.AnidbAnimeId));
        }

        // The unknown file is neither moved nor renamed.
        Assert.Equal(["Unknown.mkv"], Directory.GetFiles(dropped, "*.mkv").Select(Path.GetFileName));
        Assert.Equal("Alpha", (await container.Resolve<IRepositoryManager>().RetrieveAnimeRepository(DataProviders.AniList).GetByIdAsync(21))?.Title);

        // AniDB does not know the third file: AVDump dumps it and the file waits in the drop zone.
        var ticket = container.Resolve<IImportFlowManager>().ExecuteLockedQuery(x => x.First(z => z.FilePath == Path.Combine(dropped, "Unknown.mkv")));
        // The dump is read once AVDump has exited and its step succeeded.
        await WaitForAsync(() => ticket.Steps.GetStatus(FileProcessingStep.Udp) == ProcessingStepStatus.Failed &&
                                 ticket.Steps.GetStatus(FileProcessingStep.AvDump) == ProcessingStepStatus.Success);
        // Exactly one dump file exists for this file in the AVDump storage folder.
        var dump = Assert.Single(Directory.GetFiles(container.Resolve<DataPathHelper>().AvDumpStoragePath, "Unknown_*.txt"));
        // The file is 307,200 bytes, less than one ED2K chunk, so the Ed2K helper's plain MD4 is
        // its ED2K hash.
        Assert.Equal($"ed2k://|file|Unknown.mkv|{unknown.Content.Length}|{Ed2K(unknown.Content)}|/", File.ReadAllText(dump).Trim());
    }

    [Fact]
    public async Task ImportLeavesOneTicketPerFileAndNoneForItsOwnRenamesAndMoves()
    {
        var (series, dropZone, library) = Folders();
        var known = new[] { Video(series, "[Group] Alpha - 01.mkv", 1), Video(series, "[Group] Alpha - 02.mkv", 2) };
        using var anidb = AnidbUdpHost.Start(new AnidbData { Files = [AnidbFile(known[0], 1), AnidbFile(known[1], 2)] });
        var updated = new DateTime(2024, 4, 1);
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData
        {
            Anime = [Anime(21, MisakaProvider.AniList, "Alpha", updated)], Mappings = [Mapping(21, 1, "Alpha", updated)]
        });
        var container = await StartImportAsync(misaka, anidb, dropZone, library);
        // As in the other import test, moving the series folder in is what starts the import.
        Directory.Move(series, Path.Combine(dropZone, "Alpha"));

        var flow = container.Resolve<IImportFlowManager>();
        var files = container.Resolve<IFileCache>();
        // The wait ends when both files are in the library and both have cache records.
        await WaitForAsync(async () => Directory.GetFiles(library, "*.mkv") is { Length: 2 } paths &&
                                       (await Task.WhenAll(paths.Select(x => files.GetFileByPathAsync(library, Path.GetFileName(x))))).All(x => x.Item2 is not null));
        // The watchers report a created file once it has stood closed for a second.
        await Task.Delay(3000);
        // Root-scan tickets, one for each root added in StartImportAsync, are left out. Only the
        // file tickets remain.
        var tickets = flow.ExecuteLockedQuery(x => x.Where(z => z.Operation != FileOperation.RootScan).ToList());
        // There is one ticket for each dropped file, at its drop-zone path, and none for the
        // library paths the import created.
        Assert.Equal(known.Select(x => Path.Combine(dropZone, "Alpha", Path.GetFileName(x.Path))).Order(), tickets.Select(x => x.FilePath).Order());
        // No step on any ticket ended as Failed or Feedback.
        Assert.All(tickets, x => Assert.DoesNotContain(Enum.GetValues<FileProcessingStep>(), z => x.Steps.GetStatus(z) is ProcessingStepStatus.Failed or ProcessingStepStatus.Feedback));
    }

    [Fact]
    public async Task FileIsPlayedInMpcHcResumedFromItsLastPositionAndRecordedAsWatched()
    {
        var (series, dropZone, library) = Folders();
        var episode = Video(series, "[Group] Alpha - 01.mkv", 1);
        using var anidb = AnidbUdpHost.Start(new AnidbData { Files = [AnidbFile(episode, 1)] });
        var updated = new DateTime(2024, 4, 1);
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData
        {
            Anime = [Anime(21, MisakaProvider.AniList, "Alpha", updated)], Mappings = [Mapping(21, 1, "Alpha", updated)]
        });
        var container = await StartImportAsync(misaka, anidb, dropZone, library);
        Directory.Move(series, Path.Combine(dropZone, "Alpha"));
        // The file is assigned inside the wait condition, so the loop hands it out once it has
        // been found.
        DomainUserFileModel? file = null;
        // The list pattern [var path] matches only when the library holds exactly one mkv.
        await WaitForAsync(async () => Directory.GetFiles(library, "*.mkv") is [var path] &&
                                       (file = (await container.Resolve<IFileCache>().GetFileByPathAsync(library, Path.GetFileName(path))).Item2) is not null);
        Assert.NotNull(file?.KnownFile);
        // The AniDB file data gives episode 1 of type Normal, and the mapping puts it at AniList
        // episode 1.
        Assert.Equal((1, "Normal", 1), (file.KnownFile.EpisodeNumber, file.KnownFile.EpisodeType, file.ProviderEpisodeNumber));

        // An earlier session stopped at ten minutes; asked whether to resume from there, the user says yes.
        await container.Resolve<ILastKnownPositionCache>().SaveReadmodelAsync(new DomainFileLastPosition
        {
            AnidbEpisodeId = file.KnownFile.AnidbEpisodeId, EpisodeNumber = 1, PositionInSeconds = 600, Provider = DataProviders.Anidb
        });
        ((Dialogs)container.Resolve<IDialogs>()).ConfirmationAnswerWithoutUi = true;
        var playback = container.Resolve<IMediaPlayerManager>();
        // The file goes into the playlist for AniList anime 21. The method returns true once it
        // has been added.
        Assert.True(await playback.InsertFileIntoThePlaylistAsync(file.Id, 21, "Alpha", "TV", 0));

        // The driver starts the MPC-HC stand-in, built with the tests, which plays the 24 minutes a hundred times as fast.
        var port = FreePort();
        var settings = new MediaPlayerDriverSettings
        {
            DriverId = new Guid("5609a49b-2de3-41a8-bfdd-3db8e3464add"), ExecutablePath = Path.Combine(AppContext.BaseDirectory, "mpc-hc64"), Port = port
        };
        // The player program reads these variables: the port to listen on, a rate of 100 (1440
        // seconds of episode in about 14.4 seconds) and exiting once the driver disconnects.
        var environment = new Dictionary<string, string> { ["MPCHC_PORT"] = port.ToString(), ["MPCHC_RATE"] = "100", ["MPCHC_EXIT_ON_DISCONNECT"] = "1" };
        foreach (var (name, value) in environment)
        {
            // The variables are set on this process, so the player started by the driver inherits
            // them.
            Environment.SetEnvironmentVariable(name, value);
        }

        // The ids of mpc-hc64 processes that were already running are recorded, so that the
        // cleanup in finally kills only the ones this test started.
        var running = Process.GetProcessesByName("mpc-hc64").Select(x => x.Id).ToHashSet();
        var positions = new List<double>();
        try
        {
            // PlayPausePlaybackAsync starts the driver, which launches the executable named in the
            // settings.
            await playback.PlayPausePlaybackAsync(settings, true);
            var player = playback.MediaPlayer!;
            // Every PlaybackPosition change is recorded. The list is locked both here and where
            // the assertions read it.
            player.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(IMediaPlayerDriver.PlaybackPosition))
                {
                    lock (positions) positions.Add(player.PlaybackPosition.TotalSeconds);
                }
            };
            var userData = container.Resolve<IRepositoryManager>().RetrieveUserDataRepository();
            // The wait allows 90 seconds because the whole episode must play through before the
            // watched count reaches 1.
            await WaitForAsync(async () => (await userData.GetUserDataForAnimeAsync(21, DataProviders.AniList))?.EpisodesWatched == 1, 90);
            lock (positions)
            {
                // Playback went on from ten minutes, not from the start.
                Assert.Contains(positions, x => x >= 600);
                // Nothing between 60 and 600 seconds shows the player jumped straight to ten
                // minutes instead of playing up from the start. Early positions up to 60 seconds
                // are allowed.
                Assert.DoesNotContain(positions, x => x is > 60 and < 600);
            }

            // The file played to the end, so it is marked watched.
            Assert.True(playback.CurrentFile?.Watched);
            // Asking to remove a file the player's playlist doesn't hold leaves the playlist open for the next change.
            await player.RemoveFileFromPlaylistAsync("missing.mkv");
            // The second removal is bounded by ten seconds, so a playlist left stuck by the first
            // call fails the test with a timeout instead of hanging.
            await player.RemoveFileFromPlaylistAsync("missing.mkv").WaitAsync(TimeSpan.FromSeconds(10));
        }
        finally
        {
            // The stand-in ends when the driver disconnects; one still running is ended here.
            playback.MediaPlayer?.Disconnect();
            // Only mpc-hc64 processes that were not in the earlier set are killed.
            foreach (var process in Process.GetProcessesByName("mpc-hc64").Where(x => !running.Contains(x.Id)))
            {
                process.Kill();
            }

            // The variables are cleared so that they do not carry over to later tests in this
            // process.
            foreach (var name in environment.Keys)
            {
                Environment.SetEnvironmentVariable(name, null);
            }
        }
    }

    /// <summary>
    ///     The start with the AniDB and Misaka stand-ins: signs in, waits for the start-up sync's mappings, then adds
    ///     the library and the empty drop zone as roots and waits for their first scans. A folder dropped into the drop
    ///     zone after that is imported.
    /// </summary>
    internal static async Task<ContainerSetup> StartImportAsync(MisakaNetworkHost misaka, AnidbUdpHost anidb, string dropZone, string library)
    {
        // The AniDB host's port is set before the container is built, so the UDP assistant uses it
        // from the start.
        var container = await StartAsync(misaka, anidb: anidb);
        // AVDump is copied into place before any import step can try to run it.
        InstallAvDump(container.Resolve<DataPathHelper>());
        var udp = container.Resolve<IAnidbUdpAssistant>();
        // A 50 ms wait between requests keeps the UDP exchanges with the local host short.
        udp.RequestWaitTimeInMilliseconds = 50;
        await udp.SetupCredentialsAsync("user", "password");
        await udp.SetupAvDumpCredentialsAsync("user", "avdump-key", true);
        // The configuration is saved after both credential sets are in place.
        await udp.SaveConfigurationAsync(false, true);
        var repositories = container.Resolve<IRepositoryManager>();
        await SignInAsync(container);
        // The roots must wait for the synced mapping of AniDB id 1, because without it an imported
        // file could not be matched to AniList anime 21.
        await WaitForAsync(async () => (await repositories.RetrieveAnimeMappingRepository().GetMappingsForMultipleAnidbIdsAsync([1])).Count == 1);

        // The desktop app's start loads the roots and starts the import queue; calling them again does nothing.
        var roots = container.Resolve<IRootManager>();
        // InitializeAsync runs here as the app's start would run it. A repeated call does nothing.
        await roots.InitializeAsync();
        // Both roots are created on the drive '/', which the folders from Folders share.
        var drive = await roots.GetOrAddDomainDriveAsync('/');
        // The library gets index 0 and becomes the Primary root. The drop zone gets index 1 and
        // becomes the DropZone root.
        await SetRootTypeAsync(repositories, await roots.GetOrAddDomainStorageRootAsync(library, 0, drive), RootType.Primary);
        await SetRootTypeAsync(repositories, await roots.GetOrAddDomainStorageRootAsync(dropZone, 1, drive), RootType.DropZone);
        var importFlow = container.Resolve<IImportFlowManager>();
        // A zero delay makes the queue start processing at once.
        importFlow.StartQueueProcessing(TimeSpan.Zero);
        // Two successful root scans, one for each root, mean the roots are watched and the caller
        // may drop folders in.
        await WaitForAsync(() => importFlow.ExecuteLockedQuery(x => x.Count(z => z.Steps.GetStatus(FileProcessingStep.RootScan) == ProcessingStepStatus.Success)) == 2);
        return container;
    }

    /// <summary>
    ///     A series folder to drop, the drop zone and the library, on one file system.
    /// </summary>
    internal static (string Series, string DropZone, string Library) Folders()
    {
        // All three folders sit under one new folder, so Directory.Move between them stays on one
        // volume.
        var folder = TestStart.NewFolder();
        // The drop zone and the library end in a directory separator and the series folder does
        // not.
        return (Directory.CreateDirectory(Path.Combine(folder, "Alpha")).FullName,
            Directory.CreateDirectory(Path.Combine(folder, "DropZone")).FullName + Path.DirectorySeparatorChar,
            Directory.CreateDirectory(Path.Combine(folder, "Library")).FullName + Path.DirectorySeparatorChar);
    }

    internal static int FreePort()
    {
        // Port 0 makes the system choose a free port. The listener is disposed on return, so the
        // port is free again for the player.
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    private static async Task SetRootTypeAsync(IRepositoryManager repositories, DomainStorageRoot root, RootType type)
    {
        // The type is set on the object and then stored, so that the root repository holds it for
        // the import.
        root.RootType = type;
        Assert.True(await repositories.RetrieveRootRepository().AddOrUpdateAsync(root));
    }

    /// <summary>
    ///     Puts the AVDump stand-in, built with the tests, where the import step runs it.
    /// </summary>
    private static void InstallAvDump(DataPathHelper paths)
    {
        // The directory of AvDumpPath is created first because File.Copy does not create folders.
        var folder = Directory.CreateDirectory(Path.GetDirectoryName(paths.AvDumpPath)!).FullName;
        foreach (var file in new[] { "AVDump2CL.dll", "AVDump2CL.runtimeconfig.json", "AVDump2CL.deps.json", "SharpHash.dll", "System.IO.Hashing.dll" })
        {
            // The managed assembly, its runtime files and its hashing dependencies are copied
            // beside it so that it can load.
            File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(folder, file));
        }

        // The apphost is copied last, under the exact path the import step runs.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "AVDump2CL"), paths.AvDumpPath);
    }

    /// <summary>
    ///     A video file large enough for the MediaInfo step, starting with the Matroska header.
    /// </summary>
    internal static (string Path, byte[] Content) Video(string folder, string name, int seed)
    {
        // 300 KiB is 307,200 bytes, well below one ED2K chunk.
        var content = new byte[300 * 1024];
        // A fixed seed makes the content repeatable for each file and different between files.
        new Random(seed).NextBytes(content);
        // The first four random bytes are overwritten with the EBML signature that Matroska files
        // start with.
        new byte[] { 0x1A, 0x45, 0xDF, 0xA3 }.CopyTo(content, 0);
        var path = Path.Combine(folder, name);
        File.WriteAllBytes(path, content);
        return (path, content);
    }

    /// <summary>
    /// Plain MD4 is the ED2K hash only for content shorter than one chunk. Every Video file is
    /// shorter.
    /// </summary>
    private static string Ed2K(byte[] content) =>
        Convert.ToHexString(HashFactory.Crypto.CreateMD4().ComputeBytes(content).GetBytes()).ToLowerInvariant();

    /// <summary>
    /// File id is 100 + episode and episode id is 1000 + episode, all under AniDB anime 1. Size,
    /// ED2K and lowercase CRC-32 come from the real content, and a length of 1440 seconds is 24
    /// minutes. Each value is turned into a JsonElement.
    /// </summary>
    internal static Dictionary<string, JsonElement> AnidbFile((string Path, byte[] Content) file, int episode) => new Dictionary<string, object>
    {
        ["fid"] = 100 + episode, ["aid"] = 1, ["eid"] = 1000 + episode, ["gid"] = 7, ["size"] = file.Content.Length, ["ed2k"] = Ed2K(file.Content),
        ["crc32"] = Crc32.HashToUInt32(file.Content).ToString("x8"), ["fileType"] = "mkv", ["length"] = 1440, ["episodeNumber"] = episode.ToString(),
        ["romajiName"] = "Arufa", ["episodeName"] = $"Episode {episode}", ["groupName"] = "Group"
    }.ToDictionary(x => x.Key, x => JsonSerializer.SerializeToElement(x.Value));

    /// <summary>
    /// Twelve episodes match the 1-12 range that Mapping gives.
    /// </summary>
    internal static UnifiedAnimeData Anime(int id, MisakaProvider provider, string title, DateTime updated) =>
        new() { Id = id, Provider = provider, Title = title, Episodes = 12, LastUpdate = updated, RetrievalStrategy = RetrievalStrategy.Fresh };

    private static UnifiedShortSeiyuuInformation Satou() => new() { Id = 41, Name = "Satou", Language = "Japanese" };

    /// <summary>
    ///     Every field sent that the stored entry has a field of the same name for holds the same value there.
    /// </summary>
    private static void AssertCarried(object sent, object? stored)
    {
        // Enums are written by name, so AniList compares equal across the Misaka and NorveRix
        // DataProviders types, whatever numbers those use.
        var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };
        // The path starts with the type name of the sent object and is extended at each level, so
        // a failure names the field that differs.
        AssertCarried(JsonSerializer.SerializeToElement(sent, options), JsonSerializer.SerializeToElement(stored, options), sent.GetType().Name);
    }

    private static void AssertCarried(JsonElement sent, JsonElement stored, string path)
    {
        // Only fields present on both sides are compared. Fields that exist on one side alone are
        // skipped.
        if (sent.ValueKind == JsonValueKind.Object && stored.ValueKind == JsonValueKind.Object)
        {
            foreach (var field in sent.EnumerateObject().Where(x => stored.TryGetProperty(x.Name, out _)))
            {
                AssertCarried(field.Value, stored.GetProperty(field.Name), $"{path}.{field.Name}");
            }
        }
        else if (sent.ValueKind == JsonValueKind.Array && stored.ValueKind == JsonValueKind.Array)
        {
            // The path is put into both tuples, so a length mismatch reports which array differs.
            Assert.Equal((path, sent.GetArrayLength()), (path, stored.GetArrayLength()));
            foreach (var (item, index) in sent.EnumerateArray().Select((x, i) => (x, i)))
            {
                AssertCarried(item, stored[index], $"{path}[{index}]");
            }
        }
        else if (sent.ValueKind == JsonValueKind.String && sent.TryGetDateTime(out var date) && stored.ValueKind == JsonValueKind.String && stored.TryGetDateTime(out var storedDate))
        {
            // Both date strings are compared as DateTime values, so differences in the formats
            // written do not fail the check.
            Assert.Equal((path, date), (path, storedDate));
        }
        else
        {
            // Any other value is compared by its text, including numbers, booleans and null.
            Assert.Equal((path, sent.ToString()), (path, stored.ToString()));
        }
    }

    /// <summary>
    /// FF D8 FF opens a JPEG. The last byte is the entry id, so each image's data differs.
    /// </summary>
    private static UnifiedImage Image(int entryId, MisakaProvider provider, UnifiedType type, DateTime updated) =>
        new() { Id = entryId, EntryId = entryId, Provider = provider, DataType = type, ImageFound = true, LastUpdate = updated, Data = [0xFF, 0xD8, 0xFF, (byte)entryId] };

    /// <summary>
    /// Each call makes a new MappingGuid. AniDB and AniList episodes both run 1-12, typed Normal
    /// and TV.
    /// </summary>
    internal static UnifiedAnimeMapping Mapping(int aniListId, int anidbId, string title, DateTime updated) => new()
    {
        Provider = MisakaProvider.AniList, ProviderId = aniListId, UpdateDate = updated,
        MappingDetails = [new UnifiedMappingDetail { AnidbId = anidbId, AnidbEpisodeType = "Normal", AnidbEpisodes = "1-12", ProviderEpisodes = "1-12",
            ProviderEpisodeType = "TV", AnidbTitle = title, ProviderTitle = title, MappingGuid = Guid.NewGuid(), UpdateDate = updated }]
    };

    /// <summary>
    ///     Signs in as the desktop app does: through the browser (the stand-in below), then connects to the hub.
    /// </summary>
    internal static async Task<VaraniumSharp.Oidc.Models.TokenData?> SignInAsync(ContainerSetup container)
    {
        // PopulateDataAsync runs before the token request, as it does in the app.
        var tokens = container.Resolve<IXeTokenManager>();
        await tokens.PopulateDataAsync();
        var path = Environment.GetEnvironmentVariable("PATH");
        // BrowserFolder is put at the front of PATH, so its xdg-open is found before any other
        // one.
        Environment.SetEnvironmentVariable("PATH", BrowserFolder + Path.PathSeparator + path);
        try
        {
            // A token acquired makes the Misaka Network manager connect.
            var token = await tokens.RetrieveTokenAsync();
            var monitor = container.Resolve<NetworkConnectionMonitor>();
            // The expected status depends on whether a token came back, so refused sign-ins also
            // end the wait.
            await WaitForAsync(() => monitor.Status == (token is null ? NetworkStatus.NoToken : NetworkStatus.Connected));
            return token;
        }
        finally
        {
            // PATH is restored even if the sign-in throws.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    /// <summary>
    ///     The browser the sign-in opens (found as xdg-open): follows the sign-in page's redirect back to the app.
    /// </summary>
    private static readonly string BrowserFolder = CreateBrowser();

    /// <summary>
    /// The script passes the URL it is opened with to python3, whose urlopen follows the sign-in
    /// page's redirect back to the app.
    /// </summary>
    private static string CreateBrowser()
    {
        var folder = TestStart.NewFolder();
        var browser = Path.Combine(folder, "xdg-open");
        File.WriteAllText(browser, "#!/bin/sh\nexec python3 -c 'import sys, urllib.request; urllib.request.urlopen(sys.argv[1], timeout=20).read()' \"$1\"\n");
        // The execute bit is needed for the shell to run the script when it is found on PATH.
        File.SetUnixFileMode(browser, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return folder;
    }

    /// <summary>
    /// The URL and port settings are static, so each call sets them again for its own hosts before
    /// the container is used.
    /// </summary>
    internal static Task<ContainerSetup> StartAsync(MisakaNetworkHost? misaka = null, Action<ContainerSetup>? register = null, AnidbUdpHost? anidb = null) =>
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

            // Three fixed registrations replace parts that need Windows or a UI: the computer id,
            // DPAPI encryption and the date picker dialog.
            container.RegisterInstance<IComputerIdAssistant>(new FixedComputerId());
            container.RegisterInstance<IEncryptionAssistant>(new PlainEncryption());
            container.RegisterInstance<IExtendedDialogs>(new DialogsWithoutDatePicker());
            // The caller's registrations run last, so they can replace the instances above.
            register?.Invoke(container);
        });

    /// <summary>
    /// The synchronous condition is wrapped in a completed task, so both overloads share the same
    /// loop and the same 40-second limit.
    /// </summary>
    internal static Task WaitForAsync(Func<bool> condition) => WaitForAsync(() => Task.FromResult(condition()));

    internal static async Task WaitForAsync(Func<Task<bool>> condition, int seconds = 40)
    {
        // The condition is checked every 100 ms, and the test fails with "Timed out" once the
        // given number of seconds has passed.
        var watch = Stopwatch.StartNew();
        while (!await condition())
        {
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(seconds), "Timed out");
            await Task.Delay(100);
        }
    }

    /// <summary>
    ///     In place of the desktop app's dialogs (Controls, WinUI): the date picker is cancelled.
    /// </summary>
    private sealed class DialogsWithoutDatePicker : Dialogs, IExtendedDialogs
    {
        /// <summary>
        /// Returning null answers every date picker request as if it had been cancelled.
        /// </summary>
        public Task<DateTime?> ShowDatePickerDialogAsync(string title, string message, DateTime currentDate, bool noFutureDates, XamlRoot xamlRoot) =>
            Task.FromResult<DateTime?>(null);
    }

    /// <summary>
    ///     In place of DPAPI (Windows only): the data as it is.
    /// </summary>
    private sealed class PlainEncryption : IEncryptionAssistant
    {
        /// <summary>
        /// Decrypt and encrypt both return the input as it was given, so stored values stay
        /// readable in the test database.
        /// </summary>
        public string DecryptUserData(string data, [CallerMemberName] string caller = "") => data;

        public string EncryptUserData(string data, [CallerMemberName] string caller = "") => data;
    }
}
