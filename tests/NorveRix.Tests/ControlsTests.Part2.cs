using System.Text.Json;
using MisakaNetwork.TransferModels.Enumerations;
using MisakaNetwork.TransferModels.Unified;
using MisakaNetworkServer;
using NorveRix.Controls.Converters;
using NorveRix.Controls.ControlsFiles.Blacklist;
using NorveRix.Controls.ControlsFiles.BlacklistItems;
using NorveRix.Controls.ControlsFiles.Tokens;
using NorveRix.Controls.ControlsFiles.UserFiles;
using NorveRix.Controls.ControlsWatchData.WatchSessions;
using NorveRix.Controls.JsonSettings;
using NorveRix.Controls.Maintenance;
using NorveRix.Controls.MediaPlayback;
using NorveRix.Controls.PerformanceSettings;
using NorveRix.Controls.SourceLink;
using NorveRix.Controls.WatchHistory;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Blacklist;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.MediaInfo;
using NorveRix.Models.Roots;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Settings.MediaPlayback;
using NorveRix.Settings.Performance;
using VaraniumSharp.DependencyInjection;
using VaraniumSharp.Interfaces.GenericHelpers;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using Xunit;
using static NorveRix.Tests.ManagementJobTests;
using DataProviders = NorveRix.Models.Enumerations.DataProviders;
using MisakaProvider = MisakaNetwork.TransferModels.Enumerations.DataProviders;

namespace NorveRix.Tests;

public partial class ControlsTests
{
    private const DataProviders AniList = DataProviders.AniList;

    [Fact]
    public async Task BlacklistIsListedImportedExportedAndDeleted()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        Assert.True(await container.Resolve<IBlacklistManager>().ImportBlacklistItemsAsync([Entry("b", "Spam"), Entry("a", "Fake")]));
        var context = container.Resolve<BlacklistManagerContext>();
        await context.InitAsync(null!);
        Assert.Equal(["a", "b"], Prints(context));

        // A text file of "fingerprint|reason" lines; a line with more separators is left out.
        var text = Path.Combine(folder, "in.txt");
        await File.WriteAllTextAsync(text, "c|Dub\r\nd|Raw|extra\r\n");
        await context.ImportBlacklistFromFileAsync(text);
        Assert.Equal(["a", "b", "c"], Prints(context));
        Assert.Equal(3, context.BlacklistEntries);

        await context.ExportBlacklistToFileAsync(Path.Combine(folder, "out.json"));
        await context.ExportBlacklistToFileAsync(Path.Combine(folder, "out.txt"));
        Assert.Equal("a|Fake\r\nb|Spam\r\nc|Dub\r\n", await File.ReadAllTextAsync(Path.Combine(folder, "out.txt")));

        SetSelection(context, context.CollectionView.View.Cast<BlacklistDisplayModel>().Take(2).ToList());
        await context.DeleteEntriesFromBlacklist();
        await Until(() => context.BlacklistEntries == 1);
        Assert.Equal(["c"], Prints(context));

        // The JSON export brings the deleted entries back.
        await context.ImportBlacklistFromFileAsync(Path.Combine(folder, "out.json"));
        Assert.Equal(["a", "b", "c"], (await container.Resolve<IBlacklistManager>().GetAllBlacklistFingerprintsAsync()).Order());
        await Until(() => Prints(context).Count == 3);
    }

    [Fact]
    public async Task BlacklistedFilesAreListedDeletedAndTakenOffTheBlacklist()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        var repositories = container.Resolve<IRepositoryManager>();
        var root = await AddPrimaryRootAsync(repositories, folder);
        var known = await KnownFileAsync(repositories, 500, 1);
        Assert.True(await repositories.RetrieveFileRepository().BatchAddOrUpdateAsync(
            [UserFile(root.Id, known.Id, folder, "a.mkv"), UserFile(root.Id, known.Id, folder, "b.mkv"), UserFile(root.Id, known.Id, folder, "c.mkv")]));
        var blacklist = container.Resolve<IBlacklistManager>();
        Assert.True(await blacklist.ImportBlacklistItemsAsync([Entry("a.mkv", "Spam"), Entry("b.mkv", "Fake")]));

        var context = container.Resolve<BlacklistItemsContext>();
        await context.InitAsync(null!);
        Assert.Equal(["a.mkv", "b.mkv"], Files(context).Select(x => x.Fingerprint).Order());
        Assert.Equal("Spam", Files(context).Single(x => x.Fingerprint == "a.mkv").BlacklistReason);
        Assert.Equal(2, context.BlacklistedItems);

        SetSelection(context, Files(context).Where(x => x.Fingerprint == "a.mkv").ToList());
        await context.RemoveSelectedFilesFromBlacklistAsync();
        Assert.Equal(["b.mkv"], Files(context).Select(x => x.Fingerprint));
        Assert.Equal(["b.mkv"], await blacklist.GetAllBlacklistFingerprintsAsync());

        // A blacklisted file is handed to the import flow for deletion.
        SetSelection(context, Files(context).ToList());
        await context.DeleteSelectedFilesAsync();
        Assert.Empty(Files(context));
        Assert.Contains(container.Resolve<IImportFlowManager>().ExecuteLockedQuery(x => x.ToList()),
            x => x.FilePath == Path.Combine(folder, "b.mkv") && x.Operation == FileOperation.Delete);
    }

    [Fact]
    public async Task FocusedAnimeFilesAreListedWithTheirContextMenu()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha"), Anime(2, "Beta")]));
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([SeriesMapping(1, 500), SeriesMapping(2, 600)]));
        var root = await AddPrimaryRootAsync(repositories, folder);
        var known = new[] { await KnownFileAsync(repositories, 500, 1), await KnownFileAsync(repositories, 500, 2), await KnownFileAsync(repositories, 600, 1) };

        Assert.True(await repositories.RetrieveFileRepository().BatchAddOrUpdateAsync(
            [UserFile(root.Id, known[0].Id, folder, "a1.mkv"), UserFile(root.Id, known[1].Id, folder, "a2.mkv"), UserFile(root.Id, known[2].Id, folder, "b1.mkv")]));

        var context = container.Resolve<UserFilesContext>();
        await context.InitAsync(null!);
        Assert.Empty(context.CollectionView.View);
        var focus = container.Resolve<IFocusManager>();
        await focus.SetFocusAsync(1, DataTypes.Anime, "Test");
        await Until(() => context.TotalFileCount == 2);
        Assert.Equal(["a1.mkv", "a2.mkv"], Files(context).Select(x => x.Filename).Order());

        // Each listed file carries the collection's context menu, acting on the files selected.
        var menuFactory = typeof(DomainUserFileModel).GetField("_contextMenuFactory", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;
        Assert.All(Files(context), x => Assert.NotNull(menuFactory.GetValue(x)));
        context.SetSelectedItems(Files(context).Take(1).ToList());
        Assert.Equal(1, context.SelectedFileCount);

        await focus.SetFocusAsync(2, DataTypes.Anime, "Test");
        await Until(() => Files(context).Select(x => x.Filename).SequenceEqual(["b1.mkv"]));
        Assert.Equal(1, context.TotalFileCount);
    }

    [Fact]
    public async Task TokensAreListedWithTheirHolder()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var tokens = container.Resolve<IResourceTokenManager>();
        var context = container.Resolve<TokenMonitorContext>();
        await context.InitAsync(null!);
        var listed = context.CollectionView.View.Cast<NorveRix.Models.Tokens.ResourceProcessingToken>().ToList();
        Assert.Equal(10, listed.Count(x => x.Type == TokenType.Generic));

        var held = new[] { tokens.GetGenericToken("Hasher", CancellationToken.None), tokens.GetGenericToken("Mover", CancellationToken.None) };
        Assert.Equal(["Hasher", "Mover"], held.Select(x => listed.Single(z => z.Id == x.Id).Holder));
        tokens.ReturnToken(held[0]);
        Assert.Equal(nameof(NorveRix.Management.Managers.Roots.ResourceTokenManager), listed.Single(x => x.Id == held[0].Id).Holder);
        // A drive no token was made for has none to give.
        Assert.Throws<ArgumentException>(() => tokens.GetDriveToken("Hasher", 'Z', CancellationToken.None));
    }

    [Fact]
    public async Task FocusedAnimeSessionsAreShownAndOneRenamed()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder(), x => x.RegisterInstance<IComputerIdAssistant>(new FixedComputerId()));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha"), Anime(2, "Beta")]));
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([SeriesMapping(1, 500), SeriesMapping(2, 600)]));
        var watchManager = container.Resolve<IWatchManager>();
        await watchManager.MarkEpisodeAsWatchedAsync(1, 1);
        await watchManager.MarkEpisodeAsWatchedAsync(2, 1);

        var focus = container.Resolve<IFocusManager>();
        var context = container.Resolve<WatchSessionContext>();
        await focus.SetFocusAsync(2, DataTypes.Anime, "Test");
        await Until(() => context.DisplayModel?.Id == 2);
        await focus.SetFocusAsync(1, DataTypes.Anime, "Test");
        await Until(() => context.DisplayModel?.Id == 1);
        var session = Assert.Single(context.DisplayModel!.WatchSessions);

        // The rename dialog needs the main window's XamlRoot (Windows only): without it nothing is asked or renamed.
        var dialogs = (Dialogs)container.Resolve<IDialogs>();
        dialogs.TextInputAnswerWithoutUi = "Rewatch";
        session.RequestRename();
        await Task.Delay(200);
        Assert.NotEqual("Rewatch", session.SessionName);
    }

    [Fact]
    public async Task SourceLinksAreOpenedAndTheAnimeRetrievedAgain()
    {
        var data = new MisakaNetworkData
        {
            // Updated before the first sync, so only asking for it again brings the new title.
            Anime = [new UnifiedAnimeData { Id = 21, Provider = MisakaProvider.AniList, Title = "Alpha (new)", Episodes = 12, LastUpdate = new DateTime(2011, 1, 1), RetrievalStrategy = RetrievalStrategy.Fresh }]
        };
        await using var misaka = await MisakaNetworkHost.StartAsync(data);
        var browser = new RecordingProcesses();
        var container = await StandInTests.StartAsync(misaka, x => x.RegisterInstance<IStaticMethodWrapper>(browser));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(21, "Alpha")]));
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([SeriesMapping(21, 500, primary: true)]));
        await StandInTests.SignInAsync(container);

        var context = container.Resolve<SourceLinkContext>();
        var (anidb, aniList) = (context.AnimeDetails[0], context.AnimeDetails[1]);
        // An id nothing is stored under leaves the links empty.
        var focus = container.Resolve<IFocusManager>();
        await focus.SetFocusAsync(99, DataTypes.Anime, "Test");
        await Until(() => aniList.EntryId == StaticStrings.Unknown && !aniList.CanOpen);
        await focus.SetFocusAsync(21, DataTypes.Anime, "Test");
        await Until(() => aniList is { EntryId: "21", CanOpen: true, CanRefresh: true } && anidb.EntryId == "500");
        Assert.Equal("Alpha", aniList.Title);

        aniList.OpenInBrowser();
        anidb.OpenInBrowser();
        Assert.Equal(2, browser.Started.Count);
        Assert.Contains("21", browser.Started[0]);
        Assert.Contains("500", browser.Started[1]);

        aniList.RetrieveAnimeFromMisakaNetwork();
        await Until(async () => (await repositories.RetrieveAnimeRepository(AniList).GetByIdAsync(21))?.Title == "Alpha (new)");
        await Until(() => aniList.CanRefresh);
    }

    [Fact]
    public async Task JsonSettingsTrackChangesPersistAndCancel()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<JsonSettingsContext>();
        await Until(() => context.DataPath != "None" && !context.UnsavedChanges);
        var loaded = context.LogLevel;

        context.LogLevel = loaded;
        Assert.False(context.UnsavedChanges);
        context.SeqHost = "http://127.0.0.1:5341";
        Assert.True(context.UnsavedChanges);
        context.CancelChanges();
        await Until(() => !context.UnsavedChanges && context.SeqHost != "http://127.0.0.1:5341");

        context.SeqHost = "http://127.0.0.1:5341";
        context.SeqEnabled = true;
        await context.PersistSettingsAsync();
        Assert.False(context.UnsavedChanges);
        var stored = JsonDocument.Parse(await File.ReadAllTextAsync(container.Resolve<IConfigPathBuilder>().ConfigFilePath)).RootElement;
        Assert.Equal("http://127.0.0.1:5341", stored.GetProperty(nameof(context.SeqHost)).GetString());
        Assert.True(stored.GetProperty(nameof(context.SeqEnabled)).GetBoolean());
        Assert.Equal(loaded, stored.GetProperty(nameof(context.LogLevel)).GetString());
    }

    [Fact]
    public async Task PerformanceLevelIsChosenAndSaved()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<PerformanceSettingsContext>();
        var performance = container.Resolve<NorveRix.Settings.Interfaces.Performance.IPerformanceManager>();

        foreach (var level in new[] { PerformanceLevels.High, PerformanceLevels.Low })
        {
            context.SelectedEntry = (int)level;
            await context.SelectionChangedAsync();
            Assert.Equal(level, performance.PerformanceLevel);
            Assert.Equal(level, container.Resolve<ISettingManager>().LoadSettings<PerformanceOptions>(PerformanceOptions.SettingName)!.PerformanceLevel);
        }
    }

    [Fact]
    public async Task DriverConfigurationsAreAddedRemovedSavedAndCancelled()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<MediaPlaybackSettingsContext>();
        var settings = container.Resolve<ISettingManager>();
        List<string> Stored() => settings.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName)?.AvailableSettings.Select(x => x.ConfigurationName).ToList() ?? [];

        context.AddNewDriverConfiguration();
        context.SelectedDriverConfiguration!.ConfigurationName = "Desk";
        context.AddNewDriverConfiguration();
        context.SelectedDriverConfiguration!.ConfigurationName = "Laptop";
        context.WatchThreshold = 90;
        await context.SaveSettingsAsync();
        Assert.Equal(["Desk", "Laptop"], Stored());
        Assert.False(context.EnableSaveButton);

        // Removing with nothing selected does nothing; a removal is kept only once saved.
        context.SelectedDriverConfiguration = null;
        context.RemoveDriverConfiguration();
        context.SelectedDriverConfiguration = context.DriverConfigurations[0];
        context.RemoveDriverConfiguration();
        Assert.Equal(["Laptop"], context.DriverConfigurations.Select(x => x.ConfigurationName));
        context.Cancel();
        Assert.Equal(["Desk", "Laptop"], context.DriverConfigurations.Select(x => x.ConfigurationName));
        context.SelectedDriverConfiguration = context.DriverConfigurations[0];
        context.RemoveDriverConfiguration();
        await context.SaveSettingsAsync();
        Assert.Equal(["Laptop"], Stored());
        Assert.Equal(90, settings.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName)!.WatchThreshold);
    }

    [Fact]
    public async Task WatchTargetIsEditedSavedAndReverted()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<WatchSettingContext>();
        await Until(() => context.WatchTarget is not null);
        var today = (int)DateTime.Now.DayOfWeek;

        context.WatchTarget!.EpisodesPerDay[today].Value = 3;
        context.WatchTarget.EpisodesPerDay[(today + 1) % 7].Value = 4;
        Assert.True(context.EnableSaveButton);
        await context.SaveChangesAsync();
        Assert.False(context.EnableSaveButton);
        var assistant = container.Resolve<IWatchTargetAssistant>();
        Assert.Equal(3, (await assistant.GetTargetForDateAsync(DateTime.Now)).EpisodesPerDay[today].Value);

        context.WatchTarget.EpisodesPerDay[today].Value = 9;
        Assert.True(context.EnableCancelButton);
        context.RevertSettings();
        Assert.Equal(3, context.WatchTarget.EpisodesPerDay[today].Value);
        Assert.False(context.EnableSaveButton);
        Assert.Equal(3, (await assistant.GetTargetForDateAsync(DateTime.Now)).EpisodesPerDay[today].Value);
    }

    [Fact]
    public async Task UserDataIsRebuilt()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder(), x => x.RegisterInstance<IComputerIdAssistant>(new FixedComputerId()));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha"), Anime(2, "Beta")]));
        var context = container.Resolve<UserDataMaintenanceContext>();

        await context.RebuildUserDataAsync();
        Assert.True(context.ButtonEnabled);
        Assert.False(context.RebuildInProgress);
        var userData = container.Resolve<IUserDataCache>();
        foreach (var id in new[] { 1, 2 })
        {
            Assert.Equal(12, (await userData.RetrieveEntryItemAsync(id))!.ExpectedEpisodes);
        }
    }

    [Fact]
    public void StatusesAreShownAsText()
    {
        Assert.Equal("SSD", EnumConverter.ConvertDriveTypeForDisplay(NorveRix.Models.Enumerations.DriveType.SolidState));
        Assert.Equal("HDD", EnumConverter.ConvertDriveTypeForDisplay(NorveRix.Models.Enumerations.DriveType.Spinning));
        Assert.Equal("Fibre Channel", EnumConverter.ConvertDriveBusForDisplay(DriveBus.FibreChannel));
        Assert.Equal("Sata", EnumConverter.ConvertDriveBusForDisplay(DriveBus.Sata));
        Assert.Equal("Blu-ray", EnumConverter.ConvertSourceToText(Sources.BluRay));
        Assert.Equal("No Files", EnumConverter.ConvertSourceToText(Sources.NoFiles));
        Assert.Equal("Mapping was created by a user", EnumConverter.GetAutoMapperDescription(new DomainAnimeMapping(1, AniList) { MappingType = MappingTypes.UserCreated }));
        Assert.EndsWith("Mapper version: 3", EnumConverter.GetAutoMapperDescription(new DomainAnimeMapping(1, AniList) { MappingType = MappingTypes.LowConfidenceAutoMap, AlgorithmVersion = "3" }));
        Assert.Equal("001:06:40", BindConverters.ConvertLongSecondsToDuration(4000));
        Assert.Equal("00:25:00", BindConverters.ConvertSecondsToDuration(1500));
        Assert.Equal("Main", BindConverters.StripNumberFromRole("1 - Main"));
        Assert.Equal("Japanese", BindConverters.ToTitleCase("JAPANESE"));
        Assert.Equal("a, b", BindConverters.ConvertListToString(["a", "b"]));
        Assert.Equal(string.Empty, BindConverters.ConvertDateTimeToMimetoHighPrecisionDateTime(null));
    }

    private static List<string> Prints(BlacklistManagerContext context) =>
        context.CollectionView.View.Cast<BlacklistDisplayModel>().Select(x => x.DomainBlacklistModel.Fingerprint).Order().ToList();

    private static List<DomainUserFileModel> Files(NorveRix.Controls.Shared.UiBases.FullShapingContextBase context) =>
        context.CollectionView.View.Cast<DomainUserFileModel>().ToList();

    /// <summary>
    ///     The grid's selection (GridView.SelectedItems, WinUI) as the context keeps it.
    /// </summary>
    private static void SetSelection<T>(object context, List<T> items) =>
        context.GetType().GetField("_selectedItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.SetValue(context, items);

    private static async Task<DomainStorageRoot> AddPrimaryRootAsync(IRepositoryManager repositories, string directory)
    {
        var drive = new DomainDrive { DriveLetter = 'D', DriveType = NorveRix.Models.Enumerations.DriveType.SolidState, BusType = DriveBus.Sata };
        await repositories.RetrieveRootRepository().AddOrUpdateDriveAsync(drive);
        var root = new DomainStorageRoot { Directory = directory, DriveId = drive.Id, RootType = RootType.Primary, RootOrder = 1 };
        Assert.True(await repositories.RetrieveRootRepository().AddOrUpdateAsync(root));
        return root;
    }

    private static DomainBlacklistModel Entry(string fingerprint, string reason) => new() { Fingerprint = fingerprint, Reason = reason };

    private static DomainAnimeMapping SeriesMapping(int providerId, int anidbId, bool primary = false) => new(providerId, AniList)
    {
        PrimaryMapping = primary, AnidbId = anidbId, AnidbEpisodes = "1-12", AnidbEpisodeType = "Normal", ProviderEpisodes = "1-12", ProviderEpisodeType = "TV", LastUpdate = DateTime.Now
    };

    private static async Task<DomainKnownFileModel> KnownFileAsync(IRepositoryManager repositories, int anidbId, int episode)
    {
        var episodeId = anidbId * 100 + episode;
        await repositories.RetrieveKnownFileRepository().AddOrUpdateAnidbEpisodeAsync(new AnidbEpisode { Id = episodeId, AnidbId = anidbId, EpisodeNumber = $"{episode}" });
        var file = new DomainKnownFileModel
        {
            AnidbAnimeId = anidbId, AnidbEpisodeId = episodeId, Ed2K = $"ed2k{episodeId}", Size = 700, EpisodeNumber = episode, EpisodeType = "Normal", MediaInfo = new MediaItem()
        };
        Assert.True(await repositories.RetrieveKnownFileRepository().AddOrUpdateAsync(file));
        return file;
    }

    private static DomainUserFileModel UserFile(int rootId, int knownFileId, string folder, string filename) => new()
    {
        RootId = rootId, KnownFileId = knownFileId, Folder = folder, Filename = filename, Ed2K = "ed2k", Size = 700, Fingerprint = filename, LastUpdate = DateTime.Now
    };

    /// <summary>
    ///     In place of the shell: records what would be opened in the browser.
    /// </summary>
    private sealed class RecordingProcesses : IStaticMethodWrapper
    {
        public List<string> Started { get; } = [];

        public void StartProcess(string path) => Started.Add(path);
    }
}
