/*
 * Each test starts a container in a new folder through TestStart, resolves one manager or
 * assistant, and drives it through its public members. Results are checked against values computed
 * on their own, such as System.IO.Hashing digests, or against a second StartAsync on the same
 * folder, which only passes if the first start saved its data. Events are subscribed into lists
 * before the actions, so both the count and the order of raised events can be compared. Where data
 * is written only at close, Bootstrapper.Shutdown runs before the second start.
 */
using System.ComponentModel;
using System.IO.Hashing;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing.ImportFlow.Payloads;
using NorveRix.Models.FocusEngine;
using NorveRix.Models.Images;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using NorveRix.Settings.Performance;
using NorveRix.Start;
using Xunit;

namespace NorveRix.Tests;

/// <summary>
///     The Management jobs through the classes as the start's container builds them, on the SQLite stand-in.
/// </summary>
public class ManagementTests
{
    /// <summary>
    /// ED2K hashes a file in chunks of 9,728,000 bytes (9500 × 1024). A file longer than one chunk
    /// no longer gets the plain MD4 of its content, so the two-chunk case below builds a file just
    /// past this size.
    /// </summary>
    private const int Ed2KChunkSize = 9_728_000;

    [Fact]
    public async Task FileHashesMatchIndependentlyComputedValues()
    {
        var folder = TestStart.NewFolder();
        // The hash assistant is resolved from the container as the program builds it. The files
        // below are written into the test's own folder.
        var hashes = (await TestStart.StartAsync(folder)).Resolve<IHashAssistant>();

        // One ED2K chunk is the MD4 of the file: MD4("abc") and MD4("") are RFC 1320's test vectors.
        await AssertHashesAsync(hashes, Path.Combine(folder, "abc.mkv"), "abc"u8.ToArray(), "a448017aaf21d8525fc10ae87aa6729d");
        // Zero bytes still form one ED2K chunk, so an empty file gets the MD4 of no input and must
        // not be reported as a failure.
        await AssertHashesAsync(hashes, Path.Combine(folder, "empty.mkv"), [], "31d6cfe0d16ae931b73c59d7e0c089c0");

        // Two chunks: the MD4 of the two chunks' MD4 digests, worked out outside the test with OpenSSL's MD4
        // (which gives RFC 1320's value for "abc").
        var twoChunks = new byte[Ed2KChunkSize + 3];
        // The byte pattern repeats every 251 bytes, and 251 does not divide the chunk size, so the
        // two chunks hold different bytes. At index 9,728,000, the first byte of the second chunk,
        // i % 251 is 244, so the three trailing bytes are 244, 245 and 246.
        for (var i = 0; i < twoChunks.Length; i++)
        {
            twoChunks[i] = (byte)(i % 251);
        }

        // The progress callback is progress.Add, so the returned list holds every value
        // CalculateHashAsync reported, in the order it reported them.
        var progress = await AssertHashesAsync(hashes, Path.Combine(folder, "two-chunks.mkv"), twoChunks, "be80cf57de19435f224fa1c83cfccfc8");
        // The last reported value is 100, which shows progress is given in percent and ends on
        // completion.
        Assert.Equal(100, progress[^1]);
        // Sorting leaves the list unchanged only if no reported value is lower than the one before
        // it.
        Assert.Equal(progress.Order(), progress);

        // A file that can't be read: CalculateHashAsync reports failure, the xxHash alone throws.
        var missing = Path.Combine(folder, "missing.mkv");
        // For an unreadable path, the combined call returns false with three empty strings instead
        // of throwing.
        Assert.Equal((false, string.Empty, string.Empty, string.Empty), await hashes.CalculateHashAsync(missing, _ => { }));
        // The xxHash-only call lets the FileNotFoundException through to the caller.
        await Assert.ThrowsAsync<FileNotFoundException>(() => hashes.CalculateXxHashAsync(missing));
    }

    [Fact]
    public async Task AcmvRecordIsFoundByFingerprintAndSizeAndReadBackOnTheNextStart()
    {
        var folder = TestStart.NewFolder();
        var first = await TestStart.StartAsync(folder);
        var path = Path.Combine(folder, "abc.mkv");
        // The three bytes written make the FileSize of 3 in the payload true for the file on disk.
        await File.WriteAllTextAsync(path, "abc");
        // The hashes come from the assistant itself, so the record written below carries exactly
        // what the program would compute for this file.
        var (_, crc, ed2K, xxHash) = await first.Resolve<IHashAssistant>().CalculateHashAsync(path, _ => { });
        var payload = new FileAddPayload(path)
        {
            Fingerprint = "fingerprint", FileSize = 3, Crc = crc, Ed2K = ed2K, XxHash = xxHash,
            HashLastUpdate = new DateTime(2024, 5, 1, 12, 0, 0)
        };

        var acmv = first.Resolve<IAcmvAssistant>();
        // WriteAcmvFileAsync stores the payload's hashes under its fingerprint and file size.
        await acmv.WriteAcmvFileAsync(payload);
        // Each write is its own file; the same hashes again are one record.
        await acmv.WriteAcmvFileAsync(payload);
        // The lookup matches on fingerprint and size together, so the same fingerprint with size 4
        // finds nothing.
        Assert.Single(acmv.GetAcmvFiles("fingerprint", 3));
        Assert.Empty(acmv.GetAcmvFiles("fingerprint", 4));

        // A second start on the same folder sees the record, so the first write reached storage
        // and is not only held in memory.
        var record = Assert.Single((await TestStart.StartAsync(folder)).Resolve<IAcmvAssistant>().GetAcmvFiles("fingerprint", 3));
        // The stored record has version 2, takes its CreationDate from the payload's
        // HashLastUpdate, and its Location from the payload path.
        Assert.Equal((2, crc, ed2K, xxHash, path, payload.HashLastUpdate),
            (record.AcmvVersion, record.Crc, record.Ed2K, record.XxHash, record.Location, record.CreationDate));
    }

    [Fact]
    public async Task PerformanceLevelFollowsTheOptionsAndIsReadBackFromTheSavedSetting()
    {
        var folder = TestStart.NewFolder();
        var first = await TestStart.StartAsync(folder);
        var manager = first.Resolve<IPerformanceManager>();
        var options = first.Resolve<PerformanceOptions>();
        // A fresh folder has no saved setting, so the manager starts at Medium with efficient
        // import off.
        Assert.Equal((PerformanceLevels.Medium, false), (manager.PerformanceLevel, manager.UseEfficientImport));

        var raised = new List<string>();
        // Both handlers write to one list, so the assertion below checks how many events were
        // raised and in which order.
        manager.PerformanceLevelChanged += (_, _) => raised.Add("level");
        manager.EfficientImportChanged += (_, _) => raised.Add("import");
        // The manager is never set directly: it follows changes made on the PerformanceOptions
        // instance from the same container.
        options.PerformanceLevel = PerformanceLevels.High;
        options.UseEfficientImport = true;
        // Each option change raises exactly its own event, once, in the order the options were
        // set.
        Assert.Equal(["level", "import"], raised);
        // High gives a batch size of 10000 and a focus history of 500 entries.
        Assert.Equal((PerformanceLevels.High, 10000, 500, true),
            (manager.PerformanceLevel, manager.BatchSize, manager.FocusHistorySize, manager.UseEfficientImport));

        // Saved as the performance settings page saves it.
        var setting = new DomainSettingModel(PerformanceOptions.SettingName);
        // SetValue stores the options object in the setting, which is saved under
        // PerformanceOptions.SettingName.
        setting.SetValue(options);
        Assert.True(await first.Resolve<ISettingManager>().SaveSettingsAsync(setting));

        // The second start has no in-memory state from the first, so High and efficient import can
        // only come from the saved setting.
        var second = (await TestStart.StartAsync(folder)).Resolve<IPerformanceManager>();
        Assert.Equal((PerformanceLevels.High, 10000, 500, true),
            (second.PerformanceLevel, second.BatchSize, second.FocusHistorySize, second.UseEfficientImport));
    }

    [Fact]
    public async Task SettingsAreSavedUnderTheirKeyAndReadBack()
    {
        var folder = TestStart.NewFolder();
        var settings = (await TestStart.StartAsync(folder)).Resolve<ISettingManager>();
        // A new model under the same key replaces the earlier value when it is saved. It does not
        // add a second entry.
        var setting = new DomainSettingModel("Roots");
        setting.SetValue(new List<string> { "/anime" });
        Assert.True(await settings.SaveSettingsAsync(setting));
        setting = new DomainSettingModel("Roots");
        setting.SetValue(new List<string> { "/anime", "/films" });
        Assert.True(await settings.SaveSettingsAsync(setting));

        var reopened = (await TestStart.StartAsync(folder)).Resolve<ISettingManager>();
        // The synchronous and asynchronous loads return the same value, which is the second list
        // saved, not the first.
        Assert.Equal(["/anime", "/films"], reopened.LoadSettings<List<string>>("Roots"));
        Assert.Equal(["/anime", "/films"], await reopened.LoadSettingsAsync<List<string>>("Roots"));
        // A key that was never saved loads as null from both overloads, rather than as an empty
        // list or an exception.
        Assert.Null(reopened.LoadSettings<List<string>>("Missing"));
        Assert.Null(await reopened.LoadSettingsAsync<List<string>>("Missing"));
    }

    [Fact]
    public async Task ImageStorageStatisticsAreSavedWhenTheProgramCloses()
    {
        var folder = TestStart.NewFolder();
        var first = await TestStart.StartAsync(folder);
        var image = new ImageData { Provider = DataProviders.AniList, DataType = DataTypes.Anime, EntryId = 7, Data = [1, 2, 3] };
        // SaveImageInStorageAsync returns a tuple whose success flag must be true before the
        // statistics are worth checking.
        Assert.True((await first.Resolve<IImageManager>().SaveImageInStorageAsync(image, false, null)).success);
        // The storage statistics are expected to reach disk at shutdown, so the first container is
        // closed before the folder is opened again.
        Bootstrapper.Shutdown(first);

        var options = (await TestStart.StartAsync(folder)).Resolve<IImageManager>().ImageStorageOptions[DataProviders.AniList];
        // LastItemStored pairs the data type with the entry id of the last image stored for that
        // provider, here Anime and 7.
        Assert.Equal(new KeyValuePair<DataTypes?, int?>(DataTypes.Anime, 7), options.LastItemStored);
    }

    [Fact]
    public async Task SavedProviderBecomesTheDisplayProvider()
    {
        var providers = (await TestStart.StartAsync(TestStart.NewFolder())).Resolve<IProviderManager>();
        // Setting SelectedProvider alone is a pending choice. DisplayProvider follows it only
        // after SaveProviderDetailsAsync.
        providers.SelectedProvider = DataProviders.Anidb;
        await providers.SaveProviderDetailsAsync();
        Assert.Equal(DataProviders.Anidb, providers.DisplayProvider);
        // Going back to the former provider can be saved in turn.
        providers.SelectedProvider = DataProviders.AniList;
        // The selection now differs from the saved provider again, so saving becomes possible once
        // more.
        Assert.True(providers.EnableSaveButton);
    }

    [Fact]
    public async Task FeedbackEntriesAreAnnouncedAndProgressOnlyMovesForward()
    {
        var feedback = (await TestStart.StartAsync(TestStart.NewFolder())).Resolve<IFeedbackManager>();
        var added = new List<FeedbackBase>();
        var removed = new List<FeedbackBase>();
        // The index managers of the start add and remove entries of their own meanwhile: only these are looked at.
        FeedbackBase[] Mine(IEnumerable<FeedbackBase> entries) => entries.Where(x => x.Tooltip == "mine").ToArray();
        // Each handler receives one entry and wraps it in an array so that the same filter can be
        // used for it.
        feedback.EntryAdded += (_, x) => added.AddRange(Mine([x]));
        feedback.EntryRemoved += (_, x) => removed.AddRange(Mine([x]));

        var closeable = feedback.CreateCloseableFeedbackEntry("AniDB", "mine", FeedbackIcons.Anidb, "Banned");
        var timed = feedback.CreateTimedFeedbackEntry("Copy", "mine", null, "Done", TimeSpan.FromSeconds(5));
        // The progress entry is created with 200 items in total. That is the denominator for the
        // percentage below.
        var progress = feedback.CreateProgressFeedbackEntry("Import", "mine", "icon", 200);
        var indeterminate = feedback.CreateIndeterminateProgressFeedbackEntry("Index", "mine", "icon");
        // EntryAdded fired once for each create call, in creation order.
        Assert.Equal([closeable, timed, progress, indeterminate], added);
        // FeedbackEntries holds the same entries, in the same order as they were announced.
        Assert.Equal(added, Mine(feedback.FeedbackEntries.ToArray()));

        // The woven setters raise PropertyChanged, which the feedback views bind to.
        var changed = new List<string?>();
        ((INotifyPropertyChanged)progress).PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        // The second update, to 10, is lower than 25 and is ignored, so the count does not move
        // backwards.
        progress.UpdateProcessedItems(25);
        progress.UpdateProcessedItems(10);
        // 25 of 200 is 12.5 percent. The expected text formats 12.5 with the current culture, as
        // the entry does, so the decimal separator matches on any machine.
        Assert.Equal((25, 12.5, $"Progress: 25 of 200 ({12.5}%)"), (progress.ItemsProcessed, progress.ProgressPercentage, progress.ProgressText));
        Assert.Contains(nameof(ProgressFeedback.ProgressText), changed);

        // An indeterminate entry still counts the items processed but has no total, so its
        // progress text stays empty.
        indeterminate.UpdateProcessedItems(5);
        Assert.Equal((5, string.Empty), (indeterminate.ItemsProcessed, indeterminate.ProgressText));

        // Removing an entry raises EntryRemoved once for that entry alone, and the other three
        // entries stay in their order.
        feedback.RemoveEntry(timed);
        Assert.Equal([timed], removed);
        Assert.Equal([closeable, progress, indeterminate], Mine(feedback.FeedbackEntries.ToArray()));
    }

    [Fact]
    public async Task FocusHistoryKeepsTheNewestEntriesWithinTheLevelsSize()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var focus = container.Resolve<IFocusManager>();
        var changes = new List<FocusEntry>();
        focus.FocusItemChanged += (_, x) => changes.Add(x);

        // At Medium the history holds 250 entries: these 101 all stay.
        await focus.SetFocusAsync(9, DataTypes.Episode, "test");
        await focus.SetFocusAsync(5, DataTypes.Character, "test");
        // 99 Anime entries bring the history to 101 entries, each of them a focus change.
        for (var id = 1; id <= 99; id++)
        {
            await focus.SetFocusAsync(id, DataTypes.Anime, "test");
        }

        // Focus on the entry that has it already is no change.
        await focus.SetFocusAsync(99, DataTypes.Anime, "other");
        // The 101 entries give 101 events, and the repeated focus on 99 adds none.
        Assert.Equal(101, changes.Count);
        Assert.Equal((99, "test"), (focus.GetCurrentlyFocusedEntry(DataTypes.Anime)!.Id, focus.GetCurrentlyFocusedEntry(DataTypes.Anime)!.FocusRequester));
        Assert.Equal(9, focus.GetCurrentlyFocusedEntry(DataTypes.Episode)?.Id);
        // A type that was never focused returns null instead of throwing.
        Assert.Null(focus.GetCurrentlyFocusedEntry(DataTypes.Seiyuu));

        // Low holds 100: the oldest entry goes when the level changes, the next one when the history is full.
        container.Resolve<PerformanceOptions>().PerformanceLevel = PerformanceLevels.Low;
        Assert.Null(focus.GetCurrentlyFocusedEntry(DataTypes.Episode));
        // Character 5 is now the oldest entry but is still within the 100.
        Assert.Equal(5, focus.GetCurrentlyFocusedEntry(DataTypes.Character)?.Id);
        // A 101st entry goes past the Low limit again, so Character 5, the oldest, is pushed out.
        await focus.SetFocusAsync(100, DataTypes.Anime, "test");
        Assert.Null(focus.GetCurrentlyFocusedEntry(DataTypes.Character));
        Assert.Equal(100, focus.GetCurrentlyFocusedEntry(DataTypes.Anime)?.Id);
    }

    [Fact]
    public async Task BlacklistImportsChecksAndRemovesFingerprintsAndAnnouncesThem()
    {
        var blacklist = (await TestStart.StartAsync(TestStart.NewFolder())).Resolve<IBlacklistManager>();
        var stored = new List<DomainBlacklistModel>();
        var removed = new List<string>();
        // The handler receives the models as stored, which is why their Id values can be checked
        // below.
        blacklist.ModelsAddedOrUpdated += (_, x) => stored.AddRange(x);
        blacklist.EntriesRemoved += (_, x) => removed.AddRange(x);

        var first = new DomainBlacklistModel { Fingerprint = "f1", Reason = "Bad rip" };
        // ImportBlacklistItemsAsync takes both models in one call and returns true on success.
        Assert.True(await blacklist.ImportBlacklistItemsAsync([first, new DomainBlacklistModel { Fingerprint = "f2", Reason = "Wrong show" }]));
        // Handlers get the entries as stored, with their ids.
        Assert.Equal(["f1", "f2"], stored.Select(x => x.Fingerprint).Order());
        // A nonzero Id on every announced model shows that storage assigned it before the event
        // was raised.
        Assert.All(stored, x => Assert.NotEqual(0, x.Id));

        // Of the fingerprints asked about, only those on the blacklist are returned. The unknown
        // f3 is dropped.
        Assert.Equal(["f2"], await blacklist.CheckIfFingerprintsAreBlacklistedAsync(["f2", "f3"]));
        Assert.Equal(["Bad rip", "Wrong show"],
            (await blacklist.GetAllBlacklistDisplayModelsAsync()).Select(x => x.DomainBlacklistModel.Reason).Order());

        // Removal takes the model, but EntriesRemoved reports only its fingerprint.
        Assert.True(await blacklist.RemoveItemsFromBlacklistAsync([first]));
        Assert.Equal(["f1"], removed);
        // Only f2 is left after f1 is removed.
        Assert.Equal(["f2"], await blacklist.GetAllBlacklistFingerprintsAsync());
    }

    /// <summary>
    ///     Writes the file and checks its hashes: CRC-32 and xxHash64 against System.IO.Hashing, ED2K against the given value.
    /// </summary>
    private static async Task<List<int>> AssertHashesAsync(IHashAssistant hashes, string path, byte[] content, string ed2K)
    {
        // The content is written first because CalculateHashAsync reads the file from disk and not
        // from the byte array.
        await File.WriteAllBytesAsync(path, content);
        var progress = new List<int>();

        var (success, crc, actualEd2K, xxHash) = await hashes.CalculateHashAsync(path, progress.Add);

        Assert.True(success);
        // CRC-32 is formatted as eight hex digits, and case is ignored because only the digits are
        // checked.
        Assert.Equal(Crc32.HashToUInt32(content).ToString("X8"), crc, ignoreCase: true);
        Assert.Equal(ed2K, actualEd2K);
        // xxHash64 is formatted as sixteen hex digits and compared in the same way.
        Assert.Equal(XxHash64.HashToUInt64(content).ToString("X16"), xxHash, ignoreCase: true);
        // The standalone xxHash call must agree with the value from the combined call.
        Assert.Equal(xxHash, await hashes.CalculateXxHashAsync(path));
        // The progress list goes back to the caller, so the two-chunk case can check its order and
        // its last value.
        return progress;
    }
}
