/*
 * Starts the application's container on a fresh folder for each test and drives its management
 * layer end to end. It covers caches loading and evicting anime, characters and seiyuu, the title
 * index and search, seasons, queues, watch records, episode mappings, and the import flow from
 * root scan through hashing. Data is seeded either straight through repositories or through
 * caches, then read back through the managers the container resolves. Background work is awaited
 * with Until, which polls a condition, and import progress is read through Ticket. Several tests
 * start a second container on the same folder to show what a restart reloads.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using NorveRix.Controls.Shared.Dialog;
using NorveRix.Management.Caches;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Dialog;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Character;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.ImportFlow.Payloads;
using NorveRix.Models.Files;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using NorveRix.Settings.Performance;
using Serilog;
using VaraniumSharp.DependencyInjection;
using Xunit;

namespace NorveRix.Tests;

/// <summary>
///     Management's jobs through the classes as the start joins them, on the SQLite stand-in. No outside server runs:
///     the import flow is followed up to the AniDB step.
/// </summary>
public class ManagementJobTests
{
    /// <summary>
    /// Every seeded record and query in this class uses the AniList provider, so the caches and
    /// indexes resolved for that provider are the ones exercised.
    /// </summary>
    private const DataProviders AniList = DataProviders.AniList;

    [Fact]
    public async Task AnimeCharactersAndSeiyuuLoadOnDemandAndAreEvictedOnceReleased()
    {
        // A new folder per test keeps each test's stored data apart from every other test's.
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha", cast: (10, 100)), Anime(2, "Beta")]));
        Assert.True(await repositories.RetrieveCharacterRepository(AniList).BatchAddOrUpdateAsync([Character(10, 1, 100)]));
        Assert.True(await repositories.RetrieveSeiyuuRepository(AniList).BatchAddOrUpdateAsync([Seiyuu(100, 1, 10)]));

        // The caches as the start builds them, with a retention of a second in place of the level's minutes.
        var performance = new QuickEviction(container.Resolve<IPerformanceManager>());
        var providerManager = container.Resolve<IProviderManager>();
        var indexManagers = container.Resolve<IIndexManager[]>();
        // The caches are built here rather than resolved so that they take QuickEviction. They
        // still share the container's repositories, provider manager and index managers, so they
        // read the rows seeded above.
        var animeCache = new AnimeCache(repositories, Log.Logger, providerManager, performance, indexManagers, container.Resolve<IContextMenuAssistant>());
        var characterCache = new CharacterCache(repositories, Log.Logger, providerManager, performance, indexManagers);
        var seiyuuCache = new SeiyuuCache(repositories, Log.Logger, providerManager, performance, indexManagers);
        var evicted = new ConcurrentQueue<(DataTypes, int)>();
        // The three handlers record every eviction as a (data type, id) pair in one concurrent
        // queue, which the later waits and checks read.
        animeCache.EntryEvictedFromCache += (_, e) => evicted.Enqueue((e.DataType, e.EntryId));
        characterCache.EntryEvictedFromCache += (_, e) => evicted.Enqueue((e.DataType, e.EntryId));
        seiyuuCache.EntryEvictedFromCache += (_, e) => evicted.Enqueue((e.DataType, e.EntryId));

        // Nothing is loaded when a cache is built; entries come in only when first retrieved.
        Assert.Equal(0, animeCache.ItemsInCache);
        Assert.Equal("Alpha", (await animeCache.RetrieveEntryItemAsync(1))!.DomainAnime.Title);
        Assert.Equal("Beta", (await animeCache.RetrieveEntryItemAsync(2))!.DomainAnime.Title);
        Assert.Equal("Character 10", (await characterCache.RetrieveEntryItemAsync(10))!.DomainCharacter.Name);
        Assert.Equal("Seiyuu 100", (await seiyuuCache.RetrieveEntryItemAsync(100))!.DomainSeiyuu.Name);
        // Both retrieved anime are now held; the character and seiyuu lookups do not add to the
        // anime count.
        Assert.Equal(2, animeCache.ItemsInCache);

        // Releasing anime 2, character 10 and seiyuu 100 starts their one-second retention. Anime
        // 1 is not released, so it must survive.
        animeCache.EntryNoLongerUsed(2);
        characterCache.EntryNoLongerUsed(10);
        seiyuuCache.EntryNoLongerUsed(100);
        await Until(() => evicted.Count == 3);
        // Order sorts the pairs by data type and then id, so the check does not depend on which
        // cache evicted first.
        Assert.Equal([(DataTypes.Anime, 2), (DataTypes.Character, 10), (DataTypes.Seiyuu, 100)], evicted.Order());
        // The anime still held stays through the evictions.
        await Task.Delay(1500);
        // After 1.5 seconds, half a second past the retention, the unreleased anime 1 is still the
        // one entry held.
        Assert.Equal(1, animeCache.ItemsInCache);

        animeCache.EntryNoLongerUsed(1);
        // Once released, anime 1 is evicted as well and the cache empties.
        await Until(() => animeCache.ItemsInCache == 0);
        Assert.Contains((DataTypes.Anime, 1), evicted);
    }

    [Fact]
    public async Task TitleIndexIsBuiltFromStoredAnimeAndSearched()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var animeCache = container.Resolve<IAnimeCache>();
        // Saving through the cache returns one flag per anime, and every flag must be true for the
        // batch to count as stored.
        Assert.True((await animeCache.SaveReadmodelsAsync([Anime(1, "Cowboy Bebop"), Anime(2, "Samurai Champloo")])).Values.All(x => x));

        // Each index manager serves one data type and provider pair, so exactly one matches anime
        // on AniList.
        var index = container.Resolve<IIndexManager[]>().Single(x => x.DataType == DataTypes.Anime && x.Provider == AniList);
        // The index is rebuilt in the background after the save. The test waits until a rebuild
        // has been recorded and no background work remains before searching.
        await Until(() => index.LastRebuild > DateTime.MinValue && !index.BackgroundProcessing);
        // A lower-case word finds the title that holds it in another case, and only that anime's
        // id comes back.
        Assert.Equal([1], await index.SearchForItemsByTitleAsync("bebop"));
        Assert.Equal([2], await index.SearchForItemsByTitleAsync("Champloo"));
        // The cache's search goes through the same index and returns the cached display models,
        // here the single one matching the query.
        Assert.Equal("Samurai Champloo", Assert.Single(await animeCache.SearchForEntriesAsync("samurai")).DomainAnime.Title);
        // A title never stored yields an empty result rather than a failure.
        Assert.Empty(await index.SearchForItemsByTitleAsync("Trigun"));

        // The search manager's list fills where no UI dispatcher runs.
        var search = container.Resolve<ISearchManager>();
        search.SearchQuery = "bebop";
        // SearchForTextAsync reads the query set on the line before it, so these two lines must
        // stay in this order.
        await search.SearchForTextAsync();
        Assert.Equal("Cowboy Bebop", Assert.Single(search.Collection).DomainAnime.Title);

        // A title that is one word of an indexed title is indexed too; an empty batch saves nothing.
        Assert.True((await animeCache.SaveReadmodelsAsync([Anime(3, "Bebop")])).Values.All(x => x));
        // Both the earlier anime and the new one now match; Order makes the check independent of
        // the index's result order.
        Assert.Equal([1, 3], (await index.SearchForItemsByTitleAsync("bebop")).Order());
        // An empty batch returns an empty dictionary of flags.
        Assert.Empty(await animeCache.SaveReadmodelsAsync([]));
    }

    [Fact]
    public async Task SeasonsAreListedFromStoredAnime()
    {
        var folder = TestStart.NewFolder();
        var first = await TestStart.StartAsync(folder);
        // The first start on an empty folder has no seasons to list.
        Assert.Empty(first.Resolve<ISeasonManager>().SeasonData);
        // Three anime are stored straight through the repository, so the first container's season
        // list is not told of them; two of them share one season.
        Assert.True(await first.Resolve<IRepositoryManager>().RetrieveAnimeRepository(AniList)
            .BatchAddOrUpdateAsync([Anime(1, "Alpha", "Spring 2024"), Anime(2, "Beta", "Fall 2023"), Anime(3, "Gamma", "Spring 2024")]));

        // The start loads the seasons of what is stored.
        var seasons = (await TestStart.StartAsync(folder)).Resolve<ISeasonManager>();
        // The three anime give two distinct seasons; Order makes the check independent of the load
        // order.
        Assert.Equal(["Fall 2023", "Spring 2024"], seasons.SeasonData.Select(x => x.Season).Order());
        // The global cache answers per season from the same stored rows, and only anime 2 is in
        // the other season.
        Assert.Equal([2], await first.Resolve<IGlobalCache>().RetrieveAnimeForSeasonAsync("Fall 2023").ContinueWith(x => x.Result.Select(z => z.Id)));

        // An anime saved again while its model is cached passes its episode count to its user data.
        var cached = (await first.Resolve<IGlobalCache>().RetrieveEntryItemAsync(2))!;
        // The same anime is saved again with 24 episodes in place of the default 12, while the
        // model fetched just above is still held.
        var beta = Anime(2, "Beta", "Fall 2023");
        beta.Episodes = 24;
        Assert.True(await first.Resolve<IGlobalCache>().SaveReadmodelAsync(beta));
        // The held model's user data now expects 24 episodes, so the save updated the cached
        // object in place.
        Assert.Equal(24, cached.UserData.ExpectedEpisodes);

        // A selected season lists its anime, and so does the next one selected.
        seasons.SelectedSeason = seasons.SeasonData.Single(x => x.Season == "Spring 2024");
        // The anime for a selected season fill in the background; the wait ends when both anime of
        // that season are listed.
        await Until(() => seasons.AnimeForSelectedSeason.Count == 2);
        seasons.SelectedSeason = seasons.SeasonData.Single(x => x.Season == "Fall 2023");
        // Switching season replaces the list rather than adding to it. The wait also needs the
        // manager enabled again, so the list read next is final.
        await Until(() => seasons.AnimeForSelectedSeason.Count == 1 && seasons.IsEnabled);
        Assert.Equal("Beta", seasons.AnimeForSelectedSeason[0].DomainAnime.Title);
    }

    [Fact]
    public async Task QueueIsMadeFilledAndReordered()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        Assert.True(await container.Resolve<IRepositoryManager>().RetrieveAnimeRepository(AniList)
            .BatchAddOrUpdateAsync([Anime(1, "Alpha"), Anime(2, "Beta"), Anime(3, "Gamma")]));
        var queues = container.Resolve<IQueueManager>();
        var globalCache = container.Resolve<IGlobalCache>();

        // One named queue is created, so Single below fails if a queue was already there or if
        // more than one was made.
        await queues.AddNewNamedQueueAsync("Later");
        var queue = Assert.Single(queues.Queues);
        foreach (var id in new[] { 1, 2, 3 })
        {
            // Each anime is fetched through the global cache, so the queue receives the same
            // display models the rest of the program uses; appending keeps insertion order.
            await queues.AddAnimeToQueueAsync((await globalCache.RetrieveEntryItemAsync(id))!, queue);
        }

        // Ids read from the domain queue for the AniList provider show the stored order: 1, 2, 3.
        Assert.Equal([1, 2, 3], queue.DomainQueue.GetAnimeIdsInQueue(AniList));
        // Inserting anime 3, which is already queued, at position 0 moves it to the front instead
        // of adding a second copy, giving 3, 1, 2 with three entries.
        await queues.InsertAnimeInQueueAsync((await globalCache.RetrieveEntryItemAsync(3))!, queue, 0);
        Assert.Equal([3, 1, 2], queue.DomainQueue.GetAnimeIdsInQueue(AniList));
        // The display entries follow the same order as the ids.
        Assert.Equal(["Gamma", "Alpha", "Beta"], queue.QueueEntries.Select(x => x.DomainAnime.Title));

        // The next start loads the queue as it was saved.
        var repository = container.Resolve<IRepositoryManager>().RetrieveQueueRepository();
        // The queue is saved in the background. The wait polls the repository until the stored row
        // shows the new order, so the restart below cannot read an older one.
        await Until(async () => (await repository.GetByIdAsync(queue.DomainQueue.Id))?.GetAnimeIdsInQueue(AniList) is [3, 1, 2]);
        // A second start on the same folder loads exactly one queue, with its name and order as
        // saved.
        var loaded = Assert.Single((await TestStart.StartAsync(folder)).Resolve<IQueueManager>().Queues);
        Assert.Equal("Later", loaded.DomainQueue.Name);
        Assert.Equal([3, 1, 2], loaded.DomainQueue.GetAnimeIdsInQueue(AniList));
    }

    [Fact]
    public async Task WatchingRecordsEntriesSessionsWeeklyHistoryAndTarget()
    {
        // Watching reads the AniDB options, a computer-specific setting keyed by the id WMI gives on Windows alone.
        var dialogs = new ExtendedDialogs();
        // The dialogs object is kept so the test can later answer the delete confirmation. Both
        // instances are registered before the container resolves anything that needs them.
        var container = await TestStart.StartAsync(TestStart.NewFolder(), x =>
        {
            x.RegisterInstance<IComputerIdAssistant>(new FixedComputerId());
            x.RegisterInstance<IExtendedDialogs>(dialogs);
        });
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha")]));
        // The mapping sends AniList anime 1, episodes 1 to 12, to AniDB anime 500, episodes 1 to
        // 12; this is how the watch entries below get their AniDB id.
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([Mapping(1, 500, "1-12", "1-12")]));
        var history = container.Resolve<IWatchHistoryCache>();
        // The year and week of today select the weekly history this test writes to.
        var (year, week) = DateTime.Now.GetYearAndWeek();
        // DayOfWeek counts from Sunday as 0, so today indexes the seven-element per-day arrays of
        // both the history and the target.
        var today = (int)DateTime.Now.DayOfWeek;

        // A new target for this week reaches the week's history.
        var target = new WatchTargetDisplayModel();
        // Every day's target is two episodes and 3600 seconds.
        target.EpisodesPerDay.ForEach(x => x.Value = 2);
        target.DurationPerDay.ForEach(x => x.Value = 3600);
        await container.Resolve<IWatchTargetAssistant>().UpdateCurrentWatchTargetAsync(target);
        // The target reaches the weekly history in the background; the wait polls until today's
        // episode target reads 2.
        await Until(async () => (await history.GetWatchHistoryForWeekAsync(year, week)).EpisodeTarget[today] == 2);
        Assert.Equal(2, (await container.Resolve<IWatchTargetAssistant>().GetTargetForDateAsync(DateTime.Now)).EpisodesPerDay[today].Value);

        var watchManager = container.Resolve<IWatchManager>();
        // Episode 1 is marked directly, which gives the anime a session and one entry.
        await watchManager.MarkEpisodeAsWatchedAsync(1, 1);
        // "Watch next episode" on the anime as the watch manager loads it.
        await watchManager.MarkNextEpisodeAsWatchedAsync(1);

        var entries = await container.Resolve<IWatchEntryCache>().GetWatchEntriesForCurrentWeekAsync();
        // There are two entries this week, for episodes 1 and 2; the second came from the
        // next-episode call made after episode 1.
        Assert.Equal([1, 2], entries.Select(x => x.WatchEntry!.Episode).Order());
        // Both entries carry AniDB id 500, found through the mapping stored above.
        Assert.All(entries, x => Assert.Equal(500, x.WatchEntry!.AnidbId));
        var session = (await container.Resolve<IWatchSessionCache>().RetrieveEntryItemAsync(1))!.GetCurrentSession()!;
        // The session started at episode 1 and now stands at episode 2.
        Assert.Equal((1, 2), (session.StartEpisode, session.CurrentEpisode));
        // Both entries link to that one session rather than to a session each.
        Assert.All(entries, x => Assert.Equal(session.Id, x.WatchEntry!.WatchSessionId));

        var weekly = await history.GetWatchHistoryForWeekAsync(year, week);
        // Today's totals count both episodes.
        Assert.Equal(2, weekly.DailyEpisodes[today]);
        // Duration is kept in seconds: two episodes of 24 minutes give 2 × 24 × 60 = 2880.
        Assert.Equal(2 * 24 * 60, weekly.DailyDuration[today]);
        // The targets set earlier are held beside the day's totals in the same weekly record.
        Assert.Equal(2, weekly.EpisodeTarget[today]);
        Assert.Equal(3600, weekly.DurationTarget[today]);
        // Summing every week's daily counts in the full history gives 2, the only episodes watched
        // in this folder.
        Assert.Equal(2, (await history.GetFullHistoryAsync()).WatchHistoryEpisodes.Values.Sum(x => x.Sum()));

        // Deleting the entry of a second anime's latest episode takes that anime's session back one episode.
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(3, "Gamma")]));
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([Mapping(3, 503, "1-12", "1-12")]));
        // Gamma, mapped to AniDB 503, gets episodes 1 and 2 in one session whose current episode
        // is then 2.
        await watchManager.MarkEpisodeAsWatchedAsync(3, 1);
        await watchManager.MarkEpisodeAsWatchedAsync(3, 2);
        // The session object is taken before the delete and read again after it, so the change
        // must reach this held object.
        var gamma = (await container.Resolve<IWatchSessionCache>().RetrieveEntryItemAsync(3))!.GetCurrentSession()!;
        // The entry picked is Gamma's episode 2, matched by AniDB id and episode so that Alpha's
        // entries are passed over.
        var latest = (await container.Resolve<IWatchEntryCache>().GetWatchEntriesForCurrentWeekAsync()).Single(x => x.WatchEntry!.AnidbId == 503 && x.WatchEntry.Episode == 2);
        // The delete asks for confirmation, and this setting answers yes without showing a dialog.
        dialogs.ConfirmationAnswerWithoutUi = true;
        await watchManager.DeleteWatchEntryAsync(latest.Id);
        // With the latest episode's entry gone, the session falls back from episode 2 to episode
        // 1.
        Assert.Equal(1, gamma.CurrentEpisode);
    }

    [Fact]
    public async Task MappingIsFoundForAnEpisode()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        // AniDB anime 500 is split across two AniList anime: AniDB episodes 1–12 are anime 1's
        // episodes 1–12, and AniDB episodes 13–24 are anime 2's episodes 1–12.
        Assert.True(await container.Resolve<IRepositoryManager>().RetrieveAnimeMappingRepository()
            .BatchAddOrUpdateAsync([Mapping(1, 500, "1-12", "1-12"), Mapping(2, 500, "13-24", "1-12")]));
        var mappings = container.Resolve<IMappingAssistant>();

        // AniDB episode 15 lies in the second range, so it maps to anime 2, episode 15 − 13 + 1 =
        // 3.
        var found = await mappings.RetrieveProviderMappingAsync(500, 15, "Normal");
        Assert.Equal(2, found!.Value.ProviderId);
        Assert.Equal(3, found.Value.AniDbMapping.EpisodeMappings.Single(x => x.AniDbEpisode == 15).ProviderEpisode);
        // Episode 12 is the last of the first range, so range ends are included.
        Assert.Equal(1, (await mappings.RetrieveProviderMappingAsync(500, 12, "Normal"))!.Value.ProviderId);
        // Episode 25 falls outside every range, and an unknown AniDB id has no mappings; both give
        // null rather than an exception.
        Assert.Null(await mappings.RetrieveProviderMappingAsync(500, 25, "Normal"));
        Assert.Null(await mappings.RetrieveProviderMappingAsync(501, 1, "Normal"));
    }

    [Fact]
    public async Task NewFileDroppedIntoAWatchedRootIsPickedUp()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        // The root sits under the test folder, and AddRootAsync also returns the import flow that
        // tracks it.
        var (root, flow) = await AddRootAsync(container, Path.Combine(folder, "library"));
        Assert.Equal(RootStatus.Online, root.Status);
        // A root gets its own ticket keyed by its directory. Waiting for its scan to succeed means
        // the video written next can only be picked up by watching the root, not by that scan.
        await Until(() => Ticket(flow, root.Directory)?.Steps.GetStatus(FileProcessingStep.RootScan) == ProcessingStepStatus.Success);

        var file = Path.Combine(root.Directory, "Alpha", "Alpha - 01.mkv");
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        // The video goes into a subfolder, so the pickup also covers nested directories.
        await File.WriteAllBytesAsync(file, Video(1));
        // A text file is written beside it to check that files which are not videos are left out.
        await File.WriteAllTextAsync(Path.Combine(root.Directory, "notes.txt"), "not a video");

        await Until(() => Ticket(flow, file) is { Operation: FileOperation.Import });
        // The ticket carries the very root object that the root manager returned.
        Assert.Same(root, Ticket(flow, file)!.Root);
        Assert.Null(Ticket(flow, Path.Combine(root.Directory, "notes.txt")));
    }

    [Fact]
    public async Task BlacklistedFileIsKeptOutOfTheImport()
    {
        var folder = TestStart.NewFolder();
        var file = Path.Combine(folder, "library", "Alpha - 01.mkv");
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        // The file exists before the container starts and before its root is added, so the
        // blacklist entry is in place when the scan reaches the file.
        await File.WriteAllBytesAsync(file, Video(2));
        var container = await TestStart.StartAsync(folder);
        // The fingerprint comes from the same file assistant the import uses, so the blacklisted
        // value matches the one the flow computes.
        var fingerprint = await container.Resolve<IFileAssistant>().GenerateFingerprintAsync(file);
        // Only the fingerprint is set on the file model; the reason given is what the ticket
        // should report.
        await container.Resolve<IContextMenuAssistant>().AddFilesToBlacklistAsync([new DomainUserFileModel { Fingerprint = fingerprint }], "Unwanted");

        var (_, flow) = await AddRootAsync(container, Path.GetDirectoryName(file)!);
        // The blacklist step fails for this file, and that failure is the signal that the file was
        // caught.
        await Until(() => Ticket(flow, file)?.Steps.GetStatus(FileProcessingStep.Blacklist) == ProcessingStepStatus.Failed);
        var ticket = Ticket(flow, file)!;
        Assert.True(((FileAddPayload)ticket.Payload).IsBlacklisted);
        Assert.Equal("Unwanted", ((FileAddPayload)ticket.Payload).BlacklistReason);
        // Hashing never started, because the import stops at the blacklist.
        Assert.Equal(ProcessingStepStatus.Waiting, ticket.Steps.GetStatus(FileProcessingStep.Hashing));
        // Half a second more gives any later step time to run; the duplicate check is still
        // waiting afterwards.
        await Task.Delay(500);
        Assert.Equal(ProcessingStepStatus.Waiting, ticket.Steps.GetStatus(FileProcessingStep.Duplicates));
        // No hash record was written to the Acmv storage folder, since the file was never hashed.
        Assert.Empty(Directory.EnumerateFiles(container.Resolve<DataPathHelper>().AcmvStoragePath));
    }

    [Fact]
    public async Task ImportFlowTakesAScannedFileThroughTheLocalStepsAndRecordsItsState()
    {
        var folder = TestStart.NewFolder();
        var file = Path.Combine(folder, "library", "Alpha", "Alpha - 01.mkv");
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        await File.WriteAllBytesAsync(file, Video(3));
        var container = await TestStart.StartAsync(folder);

        var (root, flow) = await AddRootAsync(container, Path.Combine(folder, "library"));
        // Hashing is the last step waited for here; the steps before it must have succeeded by
        // then.
        await Until(() => Ticket(flow, file)?.Steps.GetStatus(FileProcessingStep.Hashing) == ProcessingStepStatus.Success);
        var ticket = Ticket(flow, file)!;
        Assert.Equal(ProcessingStepStatus.Success, Ticket(flow, root.Directory)!.Steps.GetStatus(FileProcessingStep.RootScan));
        foreach (var step in new[] { FileProcessingStep.Fingerprint, FileProcessingStep.Blacklist, FileProcessingStep.Duplicates })
        {
            Assert.Equal(ProcessingStepStatus.Success, ticket.Steps.GetStatus(step));
        }

        var payload = (FileAddPayload)ticket.Payload;
        // The payload's fingerprint equals one computed directly from the file.
        Assert.Equal(await container.Resolve<IFileAssistant>().GenerateFingerprintAsync(file), payload.Fingerprint);
        // FileSize is the file's byte count, 300 × 1024 = 307200.
        Assert.Equal(Video(3).Length, payload.FileSize);
        // The hashes are computed again directly, with a progress callback that does nothing, and
        // compared with the payload's three values.
        var (_, crc, ed2K, xxHash) = await container.Resolve<IHashAssistant>().CalculateHashAsync(file, _ => { });
        Assert.Equal((crc, ed2K, xxHash), (payload.Crc, payload.Ed2K, payload.XxHash));
        // The hashes are recorded for the next import of the file.
        var record = await File.ReadAllTextAsync(Assert.Single(Directory.EnumerateFiles(container.Resolve<DataPathHelper>().AcmvStoragePath)));
        // Exactly one record file exists in the Acmv storage folder, and it holds the ed2k hash as
        // text.
        Assert.Contains(ed2K, record);
    }

    /// <summary>
    /// Creates the directory, registers '/' as the drive and adds the directory as a storage root
    /// with order 0 on that drive. The root object returned is the one the root manager gives back,
    /// and the import flow is returned with it so callers can read tickets.
    /// </summary>
    internal static async Task<(NorveRix.Models.Roots.DomainStorageRoot Root, IImportFlowManager Flow)> AddRootAsync(ContainerSetup container, string directory)
    {
        Directory.CreateDirectory(directory);
        var roots = container.Resolve<IRootManager>();
        // On this machine the file system's root stands for the drive.
        var drive = await roots.GetOrAddDomainDriveAsync('/');
        return (await roots.GetOrAddDomainStorageRootAsync(directory, 0, drive), container.Resolve<IImportFlowManager>());
    }

    /// <summary>
    /// Reads the tickets through the flow's ExecuteLockedQuery. When a path has several tickets,
    /// the last one in the list is returned, and null when it has none.
    /// </summary>
    internal static ProcessingTicket? Ticket(IImportFlowManager flow, string path) =>
        flow.ExecuteLockedQuery(x => x.LastOrDefault(z => z.FilePath == path));

    /// <summary>
    /// Wraps a synchronous condition so that both overloads share the one polling loop.
    /// </summary>
    internal static async Task Until(Func<bool> condition) => await Until(() => Task.FromResult(condition()));

    /// <summary>
    /// Polls the condition every 100 ms until it holds. The condition is checked before the
    /// timeout, so one that is already true returns at once; after 60 seconds of false results, the
    /// assertion fails the test with its message.
    /// </summary>
    internal static async Task Until(Func<Task<bool>> condition)
    {
        var timeout = DateTime.Now.AddSeconds(60);
        while (!await condition())
        {
            Assert.True(DateTime.Now < timeout, "Timed out waiting for the job");
            await Task.Delay(100);
        }
    }

    /// <summary>
    ///     A file of 300 KB (the fingerprint reads the first 256 KB) whose bytes differ by the seed.
    /// </summary>
    internal static byte[] Video(int seed)
    {
        // 300 × 1024 = 307200 bytes.
        var bytes = new byte[300 * 1024];
        // A seeded Random gives the same bytes for the same seed, so calling Video(3) twice yields
        // equal content, and different seeds give different files.
        new Random(seed).NextBytes(bytes);
        return bytes;
    }

    /// <summary>
    /// Builds an AniList anime with 12 episodes of 24 minutes each. Each cast pair becomes a main
    /// character with one Japanese seiyuu, so Anime(1, "Alpha", cast: (10, 100)) lists character 10
    /// voiced by seiyuu 100.
    /// </summary>
    internal static DomainAnime Anime(int id, string title, string season = "Spring 2024", params (int Character, int Seiyuu)[] cast) => new()
    {
        Id = id, Provider = AniList, Title = title, Season = season, Type = "TV", Episodes = 12, DurationInMinutes = 24, LastUpdate = DateTime.Now,
        Characters = cast.Select(x => new DomainShortCharacterInformation
        {
            Id = x.Character, CharacterName = $"Character {x.Character}", CharacterType = "Main",
            Seiyuu = [new DomainShortSeiyuuInformation { Id = x.Seiyuu, Name = $"Seiyuu {x.Seiyuu}", Language = "Japanese" }]
        }).ToList()
    };

    /// <summary>
    /// Builds a full character whose anime list and seiyuu list each hold one entry, joining it to
    /// the given anime and seiyuu.
    /// </summary>
    internal static DomainCharacter Character(int id, int animeId, int seiyuuId) => new()
    {
        Id = id, Provider = AniList, Name = $"Character {id}", LastUpdate = DateTime.Now,
        Animeography = [new DomainOgraphyEntry { Id = animeId, Provider = AniList, RoleType = "Main" }],
        Seiyuu = [new DomainShortSeiyuuInformation { Id = seiyuuId, Name = $"Seiyuu {seiyuuId}", Language = "Japanese" }]
    };

    /// <summary>
    /// Builds a full seiyuu with one main role, joining it to the given anime and character.
    /// </summary>
    internal static DomainSeiyuu Seiyuu(int id, int animeId, int characterId) => new()
    {
        Id = id, Provider = AniList, Name = $"Seiyuu {id}", LastUpdate = DateTime.Now,
        Roles = [new DomainSeiyuuRole { AnimeId = animeId, CharacterId = characterId, CharacterName = $"Character {characterId}", RoleType = "Main" }]
    };

    /// <summary>
    /// Builds an AniList mapping whose AniDB episode type is Normal, the type the mapping lookups
    /// query. Episode ranges are strings such as "1-12".
    /// </summary>
    internal static DomainAnimeMapping Mapping(int providerId, int anidbId, string anidbEpisodes, string providerEpisodes, bool primary = false) => new(providerId, AniList)
    {
        PrimaryMapping = primary, AnidbId = anidbId, AnidbEpisodes = anidbEpisodes, AnidbEpisodeType = "Normal", ProviderEpisodes = providerEpisodes,
        ProviderEpisodeType = "TV", LastUpdate = DateTime.Now
    };

    /// <summary>
    ///     The start's performance manager with a cache retention of one second, so an eviction is seen at once.
    /// </summary>
    private sealed class QuickEviction(IPerformanceManager levels) : IPerformanceManager
    {
        /// <summary>
        /// The three events forward their subscriptions to the wrapped manager, so listeners hear
        /// its changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged { add => levels.PropertyChanged += value; remove => levels.PropertyChanged -= value; }
        public event EventHandler EfficientImportChanged { add => levels.EfficientImportChanged += value; remove => levels.EfficientImportChanged -= value; }
        public event EventHandler PerformanceLevelChanged { add => levels.PerformanceLevelChanged += value; remove => levels.PerformanceLevelChanged -= value; }
        /// <summary>
        /// One second of retention with no stagger lets the eviction test finish in seconds; every
        /// other member forwards to the wrapped manager.
        /// </summary>
        public TimeSpan CacheEvictionDuration => TimeSpan.FromSeconds(1);
        public TimeSpan CharacterCacheStaggerTime => TimeSpan.Zero;
        public TimeSpan SeiyuuCacheStaggerTime => TimeSpan.Zero;
        public int BatchSize => levels.BatchSize;
        public int FocusHistorySize => levels.FocusHistorySize;
        public int MaximumThreads => levels.MaximumThreads;
        public int MisakaNetworkBatchSize => levels.MisakaNetworkBatchSize;
        public int MisakaNetworkImageBatchSize => levels.MisakaNetworkImageBatchSize;
        public PerformanceLevels PerformanceLevel => levels.PerformanceLevel;
        public TimeSpan ReconnectionCheckTime => levels.ReconnectionCheckTime;
        public int RetrievedImageStorageSize => levels.RetrievedImageStorageSize;
        /// <summary>
        /// Setting this writes through to the wrapped manager.
        /// </summary>
        public bool UseEfficientImport { get => levels.UseEfficientImport; set => levels.UseEfficientImport = value; }
        public ParallelOptions GetParallelOptionsForMaxThreads(CancellationToken cancellationToken) => levels.GetParallelOptionsForMaxThreads(cancellationToken);
        public void Update(PerformanceOptions performanceOptions) => levels.Update(performanceOptions);
    }
}
