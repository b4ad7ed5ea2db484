/*
 * Exercises each repository through the repository manager of a freshly started container. It
 * covers AniDB and AniList anime with titles, episodes, characters and seiyuu, then mappings,
 * known and user files, roots and drives, blacklist, queues, settings, user data, watch sessions,
 * entries, targets, history and images. Each test calls StartAsync for a new folder, so no rows
 * carry over between tests. The private builders make domain models whose ids cross-link, so the
 * joins between anime, characters and seiyuu can be checked by id. AddRootAsync stores a drive
 * before the root that needs its id.
 */
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.Images;
using NorveRix.Models.MediaInfo;
using NorveRix.Models.Roots;
using NorveRix.Models.Seiyuu;
using NorveRix.Models.SettingPersistence;
using NorveRix.Models.User;
using NorveRix.Models.User.WatchHistory;
using NorveRix.Repository.ExtensionMethods;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Repository.Interfaces.Settings;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.ExtensionMethods;
using NorveRix.Settings.Performance;
using System.ComponentModel;
using Xunit;
using DriveType = NorveRix.Models.Enumerations.DriveType;

namespace NorveRix.Tests;

/// <summary>
///     The repositories' jobs through the repository manager of the start, on the SQLite stand-in.
/// </summary>
public class RepositoryTests
{
    [Fact]
    public async Task AnidbAnimeIsStoredWithTitlesEpisodesCharactersAndSeiyuu()
    {
        var manager = await StartAsync();
        // The AniDB anime repository is cast to its own interface to reach its title members.
        var anime = (IAnidbAnimeRepository)manager.RetrieveAnimeRepository(DataProviders.Anidb);

        // Alpha has character 10 with seiyuu 100; Beta has 10/100 and 11/101; Gamma has characters
        // 14 and 15, both voiced by seiyuu 104.
        Assert.True(await anime.BatchAddOrUpdateAsync([Anime(1, DataProviders.Anidb, "Alpha", (10, 100)),
            Anime(2, DataProviders.Anidb, "Beta", (10, 100), (11, 101)), Anime(3, DataProviders.Anidb, "Gamma", (14, 104), (15, 104))]));
        Assert.Equal("Beta", (await anime.GetByIdAsync(2)).Title);
        // All three anime share the builder's one season.
        Assert.Equal([1, 2, 3], (await anime.GetAnimeIdsForSeasonAsync("Spring 2024")).Order());

        // Titles are stored apart from the anime. The first title of each collection gets type
        // main and the others official.
        Assert.True(await anime.BatchAddOrUpdateTitlesAsync([Titles(1, "Alpha", "Arufa"), Titles(2, "Beta")]));
        Assert.Equal(["Alpha", "Arufa"], (await anime.GetTitlesByIdAsync(1)).Titles.Select(x => x.Title).Order());
        // An upper-case query finds the second title, so title matching ignores case and covers
        // every title, not just the main one.
        Assert.Equal([1], await anime.GetShowsByTitleMatchAsync("ARUFA"));
        // Here the manager's AniDB title for anime 1 is its main title.
        Assert.Equal("Alpha", await manager.RetrieveAnidbTitleForIdAsync(1));

        var episodes = manager.RetrieveRepository<IAnidbEpisodeRepository, AnidbEpisode>();
        // Episode numbers are strings, so a special such as S1 is stored beside a plain number.
        Assert.True(await episodes.BatchAddOrUpdateAsync([new AnidbEpisode { Id = 1001, AnidbId = 1, EpisodeNumber = "1" },
            new AnidbEpisode { Id = 1002, AnidbId = 1, EpisodeNumber = "S1" }]));
        Assert.Equal(["1", "S1"], (await episodes.GetBatchAsync([1001, 1002])).Select(x => x.EpisodeNumber).Order());

        var characters = manager.RetrieveCharacterRepository(DataProviders.Anidb);
        // Character 10 belongs to both anime, so it appears in both lists of the result, which is
        // keyed by anime id.
        var charactersPerAnime = await characters.GetCharacterIdsForMultipleAnimeAsync([1, 2]);
        Assert.Equal([10], charactersPerAnime[1]);
        Assert.Equal([10, 11], charactersPerAnime[2].Order());
        var seiyuu = manager.RetrieveSeiyuuRepository(DataProviders.Anidb);
        // The seiyuu and character joins come from the short cast entries of the anime saved
        // above.
        Assert.Equal([100], await seiyuu.GetSeiyuuIdsForCharacterAsync(10));
        Assert.Equal([11], await seiyuu.GetCharacterIdsForSeiyuuAsync(101));
        // A seiyuu voicing two characters of one anime is joined to both.
        Assert.Equal([14, 15], (await seiyuu.GetCharacterIdsForSeiyuuAsync(104)).Order());

        // The full character takes the place of the placeholder the anime left.
        Assert.Null(await characters.GetByIdAsync(11));
        // Character 12 was not in Beta's cast but names anime 2 in its own anime list, so saving
        // it adds a join; anime 2 then lists characters 10, 11 and 12.
        Assert.True(await characters.BatchAddOrUpdateAsync([Character(11, DataProviders.Anidb, 2, 101), Character(12, DataProviders.Anidb, 2, 100)]));
        Assert.Equal("Character 11", (await characters.GetByIdAsync(11)).Name);
        Assert.Equal([10, 11, 12], (await characters.GetCharacterIdsForAnimeAsync(2)).Order());
        // Character 12's seiyuu list joins it to seiyuu 100.
        Assert.Equal([100], await seiyuu.GetSeiyuuIdsForCharacterAsync(12));

        // Seiyuu 101 and 103 are stored in full, each with one role in anime 2.
        Assert.True(await seiyuu.BatchAddOrUpdateAsync([Seiyuu(101, DataProviders.Anidb, 2, 11), Seiyuu(103, DataProviders.Anidb, 2, 13)]));
        Assert.Equal("Seiyuu 103", (await seiyuu.GetByIdAsync(103)).Name);
        // Anime 2 lists only the two seiyuu stored in full, even though seiyuu 100 is joined to
        // its character 10.
        Assert.Equal([101, 103], (await seiyuu.GetSeiyuuIdsForAnimeAsync(2)).Order());
    }

    [Fact]
    public async Task AniListAnimeIsStoredWithCharactersAndSeiyuu()
    {
        var manager = await StartAsync();
        // No anime repository exists for MAL, so asking for one throws.
        Assert.Throws<InvalidOperationException>(() => manager.RetrieveAnimeRepository(DataProviders.Mal));
        var anime = (IAniListAnimeRepository)manager.RetrieveAnimeRepository(DataProviders.AniList);
        var first = Anime(1, DataProviders.AniList, "Alpha", (10, 100));
        // The MAL id stored in the anime's resources is what the lookup by MAL id below finds.
        first.Resources.AniListMalId = 500;
        first.ScreeningDates = [new DomainAiringSchedule { EpisodeNumber = 1, TimeStamp = DateTime.Today }];

        Assert.True(await anime.BatchAddOrUpdateAsync([first, Anime(2, DataProviders.AniList, "Beta", (10, 100), (11, 101)),
            Anime(3, DataProviders.AniList, "Gamma", (14, 104), (15, 104))]));
        Assert.Equal("Alpha", await anime.GetAniListTitleByIdAsync(1));
        Assert.Equal([1], await anime.GetProviderIdsByMalIdsAsync([500]));
        // A lower-case query finds Beta, so the match ignores case.
        Assert.Equal([2], await anime.GetShowsByTitleMatchAsync("beta"));
        // The airing schedule entry is stored and read back with the anime.
        Assert.Equal(DateTime.Today, (await anime.GetByIdAsync(1)).ScreeningDates.Single().TimeStamp);

        var characters = manager.RetrieveCharacterRepository(DataProviders.AniList);
        // Before any full character is saved, anime 2's characters come from its cast: 10 and 11.
        Assert.Equal([10, 11], (await characters.GetCharacterIdsForAnimeAsync(2)).Order());
        // Character 12 names anime 1 in its own list, which adds it to anime 1 beside cast member
        // 10.
        Assert.True(await characters.BatchAddOrUpdateAsync([Character(11, DataProviders.AniList, 2, 101), Character(12, DataProviders.AniList, 1, 100)]));
        Assert.Equal("Character 12", (await characters.GetByIdAsync(12)).Name);
        Assert.Equal([10, 12], (await characters.GetCharacterIdsForMultipleAnimeAsync([1]))[1].Order());

        var seiyuu = manager.RetrieveSeiyuuRepository(DataProviders.AniList);
        // The seiyuu ids per character come from both sources: those for 10, 11 and 15 from the
        // anime casts, and the one for 12 from the full character saved above.
        var seiyuuPerCharacter = await seiyuu.GetSeiyuuIdsForMultipleCharactersAsync([10, 11, 12, 15]);
        Assert.Equal([100], seiyuuPerCharacter[10]);
        Assert.Equal([104], seiyuuPerCharacter[15]);
        Assert.Equal([101], seiyuuPerCharacter[11]);
        Assert.Equal([100], seiyuuPerCharacter[12]);
        Assert.True(await seiyuu.BatchAddOrUpdateAsync([Seiyuu(100, DataProviders.AniList, 1, 10), Seiyuu(103, DataProviders.AniList, 2, 13)]));
        Assert.Equal("Seiyuu 103", (await seiyuu.GetByIdAsync(103)).Name);
        // Anime 2 lists seiyuu 100 and 103, the two stored in full. Seiyuu 101 voices its
        // character 11 but has no full record, so it is not listed.
        Assert.Equal([100, 103], (await seiyuu.GetSeiyuuIdsForAnimeAsync(2)).Order());

        Assert.True(await seiyuu.MarkAsFavoriteAsync(100, true));
        // Marking an id that has no stored seiyuu returns false, so only seiyuu 100 ends up a
        // favorite.
        Assert.False(await seiyuu.MarkAsFavoriteAsync(999, true));
        Assert.Equal([100], await seiyuu.GetAllFavoritesAsync());
    }

    [Fact]
    public async Task AnimeMappingBatchesAddUpdateAndRemoveMappings()
    {
        var mappings = (await StartAsync()).RetrieveAnimeMappingRepository();
        // Both mappings belong to AniList anime 1; they differ by AniDB id and episode range.
        var first = Mapping(5, "1-12");
        var second = Mapping(6, "1-2");

        Assert.True(await mappings.BatchAddOrUpdateAsync([first, second]));
        // Saving gives each new mapping its own nonzero id.
        Assert.NotEqual(0, first.Id);
        Assert.NotEqual(first.Id, second.Id);
        // The unsynchronized list holds the AniList anime id, 1, only once, even though two
        // mappings are stored for it.
        Assert.Equal([1], await mappings.GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders.AniList));
        // Rows AniList recorded are not AniDB's, though they hold the AniDB id.
        Assert.Empty(await mappings.BatchRetrieveMappingIdsAsync([5], DataProviders.Anidb));

        // The next batch changes the first mapping, drops the second and brings a third.
        first.AnidbEpisodes = "1-13";
        // The change carries a LastUpdate a minute later than the stored one.
        first.LastUpdate = DateTime.Now.AddMinutes(1);
        var third = Mapping(7, "1");
        // The batch for anime 1 now holds only the first and third mappings.
        Assert.True(await mappings.BatchAddOrUpdateAsync([first, third]));

        // After the batch, anime 1 has exactly the first and third ids; the second, absent from
        // the batch, was removed.
        Assert.Equal(new[] { first.Id, third.Id }.Order(), (await mappings.GetMappingIdsForAnimeAsync(1, DataProviders.AniList)).Order());
        Assert.Equal("1-13", (await mappings.GetByIdAsync(first.Id)).AnidbEpisodes);
        // AniDB id 6 belonged only to the removed mapping, so nothing is found for it.
        Assert.Empty(await mappings.GetShowsThatContainAnidbMappingAsync(6));
        Assert.Equal(third.MappingGuid, (await mappings.GetShowsThatContainAnidbMappingAsync(7, "Normal", DataProviders.AniList)).Single().MappingGuid);

        // Marking anime 1 as synchronized takes it off the list.
        await mappings.MarkMappingEntryAsSynchronizedAsync(1, DataProviders.AniList);
        Assert.Empty(await mappings.GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders.AniList));
    }

    [Fact]
    public async Task UserFilesAndKnownFilesAreFoundByHashWithTheirMediaInfo()
    {
        var manager = await StartAsync();
        var knownFiles = manager.RetrieveKnownFileRepository();
        // The AniDB episode carries the anime title that the known-file lookup later reports.
        await knownFiles.AddOrUpdateAnidbEpisodeAsync(new AnidbEpisode { Id = 1001, AnidbId = 1, EpisodeNumber = "1", AnimeTitle = "Alpha" });
        var knownFile = new DomainKnownFileModel
        {
            AnidbAnimeId = 1, AnidbEpisodeId = 1001, Ed2K = "ed2k", Size = 700, EpisodeNumber = 1, EpisodeType = "Normal",
            FileSource = "BluRay", MediaInfo = new MediaItem()
        };
        // A known file is keyed by its ed2k hash and size, here "ed2k" and 700.
        Assert.True(await knownFiles.AddOrUpdateAsync(knownFile));
        // The MyList id is attached by the same hash and size pair.
        Assert.True(await knownFiles.AddMyListIdToEpisodeFileAsync("ed2k", 700, 77));

        var found = await knownFiles.GetKnownFileByHashAsync("ed2k", 700);
        Assert.Equal((knownFile.Id, "Alpha", 77), (found.Id, found.AnimeTitle, found.FileDetails.MyListId));
        Assert.NotNull(await knownFiles.GetMediaInfoAsync("ed2k", 700));
        // A different size with the same hash finds nothing, so both parts of the key must match.
        Assert.Null(await knownFiles.GetKnownFileByHashAsync("ed2k", 701));
        // Of episodes 1 and 2, only episode 1 has a stored episode row, so one id comes back.
        Assert.Equal([1001], await knownFiles.GetEpisodeIdsForAnimeAsync(1, "Normal", [1, 2]));

        var root = await AddRootAsync(manager, "/anime");
        var files = manager.RetrieveFileRepository();
        // Both user files share the known file and the hash, and their fingerprints are their file
        // names, so each is a separate row.
        Assert.True(await files.BatchAddOrUpdateAsync([UserFile(root.Id, knownFile.Id, "a.mkv"), UserFile(root.Id, knownFile.Id, "b.mkv")]));

        Assert.Equal(["a.mkv", "b.mkv"], (await files.GetFilesByEd2KAndSizeAsync("ed2k", 700)).Select(x => x.Filename).Order());
        // The folder and file name find the file, and the AniDB id comes through its known file.
        var (anidbId, fileId) = await files.GetAnidbIdByFilePathAsync("/anime/Alpha", "b.mkv");
        Assert.Equal((1, (await files.GetFileByPathAsync("/anime/Alpha", "b.mkv")).Id), (anidbId, fileId));
        // There is one result per root holding files for AniDB anime 1, with episode 1's details
        // including the known file's source.
        var perRoot = Assert.Single(await files.GetFileDetailsForAnimeAsync(1, 12, "Normal", [1], false));
        Assert.Equal((root.Id, 1, "BluRay"), (perRoot.RootId, perRoot.FileDetails.Single().EpisodeNumber, perRoot.FileDetails.Single().FileSource));
    }

    [Fact]
    public async Task RootsAndDrivesAreStoredUpdatedAndDeleted()
    {
        var manager = await StartAsync();
        var roots = manager.RetrieveRootRepository();
        // A root with no drive set is refused with an exception.
        await Assert.ThrowsAsync<InvalidOperationException>(() => roots.AddOrUpdateAsync(new DomainStorageRoot { Directory = "/nowhere" }));
        var first = await AddRootAsync(manager, "/anime");
        // A second root is placed on the same drive, with order 2.
        var second = new DomainStorageRoot { Directory = "/backup", DriveId = first.DriveId, RootType = RootType.Secondary, RootOrder = 2 };
        Assert.True(await roots.AddOrUpdateAsync(second));

        first.RootOrder = 3;
        // Moving the first root to order 3 puts the second one first when the roots are sorted by
        // order.
        Assert.True(await roots.BatchUpdateRootsAsync([first, second]));
        Assert.Equal(["/backup", "/anime"], (await roots.GetAllRootsAsync()).OrderBy(x => x.RootOrder).Select(x => x.Directory));
        // Both roots share the one drive stored by AddRootAsync.
        Assert.Equal(('D', DriveType.SolidState), (await roots.GetAllDomainDrivesAsync()).Select(x => (x.DriveLetter, x.DriveType)).Single());
        // A drive reported again under its letter updates the stored one and takes its id.
        var again = new DomainDrive { DriveLetter = 'D', DriveType = DriveType.Nvme };
        await roots.AddOrUpdateDriveAsync(again);
        // There is still one drive: its type is now Nvme, and the new object has taken the stored
        // drive's id.
        Assert.Equal((first.DriveId, DriveType.Nvme), (again.Id, (await roots.GetAllDomainDrivesAsync()).Single().DriveType));

        // Deleting the second root leaves the first alone.
        Assert.True(await roots.DeleteRootAsync(second.Id));
        Assert.Equal("/anime", (await roots.GetAllRootsAsync()).Single().Directory);
    }

    [Fact]
    public async Task BlacklistEntriesAreAddedFoundAndDeletedByFingerprint()
    {
        var blacklist = (await StartAsync()).RetrieveBlacklistRepository();
        Assert.True(await blacklist.BatchAddOrUpdateAsync([new DomainBlacklistModel { Fingerprint = "f1", Reason = "Bad rip" },
            new DomainBlacklistModel { Fingerprint = "f2", Reason = "Wrong show" }]));
        // The same fingerprint again updates its entry.
        Assert.True(await blacklist.BatchAddOrUpdateAsync([new DomainBlacklistModel { Fingerprint = "f1", Reason = "Broken" }]));

        // f1 reports its updated reason, and the older reason is gone.
        Assert.Equal((true, "Broken"), await blacklist.IsFingerprintBlacklistedAsync("f1"));
        // An unknown fingerprint gives false with an empty reason.
        Assert.Equal((false, string.Empty), await blacklist.IsFingerprintBlacklistedAsync("f3"));
        Assert.True(await blacklist.DeleteBlacklistEntriesByFingerprintsAsync(["f1"]));
        // After f1 is deleted, only f2 remains.
        Assert.Equal(["f2"], await blacklist.GetAllBlacklistedFingerprintsAsync());
    }

    [Fact]
    public async Task QueuesAreStoredInBatchesAndDeleted()
    {
        var queues = (await StartAsync()).RetrieveQueueRepository();
        var watchLater = new DomainQueueModel { Name = "Watch later", TotalEpisodes = 12 };
        // Adding gives the queue its id, so the batch below updates the same row.
        Assert.True(await queues.AddOrUpdateAsync(watchLater));
        watchLater.WatchedEpisodes = 3;
        // The batch updates the first queue and adds a second one whose id is set beforehand.
        Assert.True(await queues.BatchAddOrUpdateAsync([watchLater, new DomainQueueModel { Id = 50, Name = "Rewatch" }]));

        var stored = (await queues.GetBatchAsync(await queues.GetAllIdsAsync())).ToDictionary(x => x.Name);
        Assert.Equal(3, stored["Watch later"].WatchedEpisodes);
        Assert.True(await queues.DeleteAsync(watchLater.Id));
        // A second delete of an id already removed returns false.
        Assert.False(await queues.DeleteAsync(watchLater.Id));
        Assert.Equal(["Rewatch"], (await queues.GetBatchAsync(await queues.GetAllIdsAsync())).Select(x => x.Name));
    }

    [Fact]
    public async Task UserSettingsAreStoredAndFoundByKey()
    {
        var settings = (await StartAsync()).RetrieveRepository<ISettingRepository, DomainSettingModel>();
        var volume = new DomainSettingModel("Volume");
        volume.SetValue(40);
        Assert.True(await settings.AddOrUpdateAsync(volume));
        volume.SetValue(55);
        // A new model with the same key updates the stored setting instead of adding a second one.
        Assert.True(await settings.AddOrUpdateAsync(new DomainSettingModel("Volume") { Value = volume.Value }));

        Assert.Equal(55, (await settings.GetByKeyAsync("Volume")).GetValue<int>());
        // The synchronous lookup sees the same value as the asynchronous one.
        Assert.Equal(55, settings.GetByKey("Volume").GetValue<int>());
        // Deleting a key that was never stored returns false.
        Assert.False(await settings.DeleteByKeyAsync("Missing"));
        Assert.True(await settings.DeleteByKeyAsync("Volume"));
        // A deleted setting is still returned by its key, with its IsDeleted value set.
        Assert.NotNull((await settings.GetByKeyAsync("Volume")).IsDeleted);
    }

    [Fact]
    public async Task UserDataIsCreatedForAnimeAndFoundByWatchStatus()
    {
        var userData = (await StartAsync()).RetrieveUserDataRepository();
        // Asking for user data of anime that have none creates a record for each, with a nonzero
        // id.
        var created = await userData.GetUserDataForAnimeAsync([1, 2], DataProviders.AniList);
        Assert.Equal([1, 2], created.Select(x => x.ProviderId).Order());
        Assert.All(created, x => Assert.NotEqual(0, x.Id));

        var first = created.Single(x => x.ProviderId == 1);
        first.CurrentWatchStatus = WatchStatus.Watching;
        // Four of twelve episodes of an anime that no longer airs: episodes are missing.
        first.ExpectedEpisodes = 12;
        foreach (var episode in Enumerable.Range(1, 4))
        {
            first.AddRootFile(episode, "www", 1, "TV");
        }

        // The state is worked out on the model before saving: 4 files of 12 expected episodes
        // gives Missing.
        Assert.Equal(FileState.Missing, first.FileState);
        Assert.True(await userData.BatchAddOrUpdateAsync([first]));

        Assert.Equal([1], await userData.GetAnimeIdsForWatchStateAsync(WatchStatus.Watching));
        // The saved state makes anime 1 the one with missing episodes.
        Assert.Equal([1], await userData.GetProviderIdsForAnimeWithMissingEpisodesAsync());
        // A user data id leads back to its provider id, 2.
        Assert.Equal(2, await userData.GetProviderIdForUserDataAsync(created.Single(x => x.ProviderId == 2).Id));
        // Asking again for anime 1 returns the record created above, not a new one.
        Assert.Equal(first.Id, (await userData.GetUserDataForAnimeAsync(1, DataProviders.AniList)).Id);
        // The same id under another provider is another anime, with user data of its own.
        var anidb = Assert.Single(await userData.GetUserDataForAnimeAsync([1], DataProviders.Anidb));
        Assert.Equal(DataProviders.Anidb, anidb.Provider);
        Assert.NotEqual(first.Id, anidb.Id);
    }

    [Fact]
    public async Task WatchEntriesAndSessionsAreStoredAndLinked()
    {
        var manager = await StartAsync();
        await manager.RetrieveKnownFileRepository().AddOrUpdateAnidbEpisodeAsync(new AnidbEpisode { Id = 1001, AnidbId = 1, EpisodeNumber = "1" });
        // User data for AniDB anime 1 is created on request and owns both sessions.
        var userData = await manager.RetrieveUserDataRepository().GetUserDataForAnimeAsync(1, DataProviders.Anidb);
        var sessions = manager.RetrieveWatchSessionRepository();
        var completed = new UserWatchSessionModel { UserDataId = userData.Id, Provider = DataProviders.Anidb, WatchStatus = WatchStatus.Completed, SessionName = "First run" };
        var current = new UserWatchSessionModel { UserDataId = userData.Id, Provider = DataProviders.Anidb, WatchStatus = WatchStatus.Watching, SessionName = "Rewatch" };
        Assert.True(await sessions.BatchAddOrUpdateAsync([completed, current]));
        Assert.NotEqual(completed.Id, current.Id);
        // There is one completed session for anime 1, keyed by anime id.
        Assert.Equal(1, (await sessions.GetCompletedWatchSessionsPerAnimeAsync(DataProviders.Anidb))[1]);
        // Both sessions, completed and current, are listed for anime 1.
        Assert.Equal(2, (await sessions.GetWatchSessionsForAnimeAsync([1], DataProviders.Anidb))[1].Count);

        var entries = manager.RetrieveWatchEntryRepository();
        var monday = new DateTime(2024, 4, 1, 20, 0, 0);
        // Entries are made on the Monday at 20:00, six days later and seven days later; each is
        // 1440 seconds long and linked to the current session.
        var watched = new[] { monday, monday.AddDays(6), monday.AddDays(7) }
            .Select(x => new UserWatchEntryModel { AnidbId = 1, Episode = 1, WatchDate = x, DurationInSeconds = 1440, WatchSessionId = current.Id }).ToList();
        Assert.True(await entries.BatchAddOrUpdateAsync(watched));

        Assert.Equal(monday, await entries.GetOldestWatchEntryDateAsync());
        // The range ends one second before the next Monday's midnight, so the Sunday entry is
        // inside it and the next Monday's is not, giving two entries.
        var firstWeek = await entries.GetWatchIdsForADateRangeAsync(new DateTime(2024, 4, 1), new DateTime(2024, 4, 7, 23, 59, 59));
        Assert.Equal(2, firstWeek.Count);
        // The first entry of the week links back to the current session.
        Assert.Equal((current.Id, 1), await sessions.GetWatchSessionForWatchEntryAsync(firstWeek[0]));
        // Deleting every session leaves none for the anime.
        Assert.True(await sessions.DeleteAllWatchSessionsAsync());
        Assert.Empty(await sessions.GetWatchSessionsForAnimeAsync(1, DataProviders.Anidb));
    }

    [Fact]
    public async Task WatchTargetsAndWeeklyAndFullHistoryAreStored()
    {
        var manager = await StartAsync();
        var targets = manager.RetrieveWatchTargetRepository();
        var monday = new DateTime(2024, 4, 1);
        // The earlier target spans the two weeks before the Monday and ends one second before it;
        // the later one starts on the Monday with no end set.
        Assert.True(await targets.AddOrUpdateAsync(new UserWatchTargetModel { StartDate = monday.AddDays(-14), EndDate = monday.AddSeconds(-1) }));
        Assert.True(await targets.AddOrUpdateAsync(new UserWatchTargetModel { StartDate = monday }));
        // Ten days after the Monday falls in the open-ended target.
        Assert.Equal(monday, (await targets.GetWatchTargetForAWeekAsync(monday.AddDays(10))).StartDate);
        // Three days before the Monday falls in the earlier target.
        Assert.Equal(monday.AddDays(-14), (await targets.GetWatchTargetForAWeekAsync(monday.AddDays(-3))).StartDate);
        // Asking with a start a week after the Monday still returns the target that began on the
        // Monday.
        Assert.Equal(monday, (await targets.GetWatchTargetWithSpecificStartDateAsync(monday.AddDays(7))).StartDate);

        var history = manager.RetrieveWatchHistoryRepository();
        var week = new UserWeeklyWatchHistoryModel { Year = 2024, Week = 14, DailyEpisodes = [0, 2, 0, 0, 0, 0, 1] };
        // Week 15 is stored with no daily counts given.
        Assert.True(await history.BatchAddOrUpdateAsync([week, new UserWeeklyWatchHistoryModel { Year = 2024, Week = 15 }]));
        var weekId = await history.GetIdForWeekAsync(2024, 14);
        // The daily counts read back by the week's id match what was saved.
        Assert.Equal(week.DailyEpisodes, (await history.GetByIdAsync(weekId.Value)).DailyEpisodes);
        // A week never stored has no id.
        Assert.Null(await history.GetIdForWeekAsync(2024, 16));

        // The start stored the full history (rebuilt from no entries); it stays the one record.
        var full = await history.GetFullModelAsync((await history.GetFirstFullHistoryIdAsync())!.Value);
        Assert.Empty(full!.WatchHistoryEpisodes);
        full.WatchHistoryEpisodes["2024-14"] = [0, 2, 0, 0, 0, 0, 1];
        // The full history is saved twice, and both saves keep the one record id and both week
        // keys.
        Assert.True(await history.AddOrUpdateFullModelAsync(full));
        full.WatchHistoryEpisodes["2024-15"] = [1, 0, 0, 0, 0, 0, 0];
        Assert.True(await history.AddOrUpdateFullModelAsync(full));
        Assert.Equal(full.Id, await history.GetFirstFullHistoryIdAsync());
        Assert.Equal(["2024-14", "2024-15"], (await history.GetFullModelAsync(full.Id)).WatchHistoryEpisodes.Keys.Order());
    }

    [Fact]
    public async Task ImagesAreStoredPerProviderAndDataType()
    {
        var images = (await StartAsync()).RetrieveRepository<IImageRepository, ImageData>();
        var since = DateTime.Now.AddMinutes(-1);
        Assert.True(await images.BatchAddOrUpdateAsync([Image(1, DataTypes.Anime), Image(2, DataTypes.Anime), Image(3, DataTypes.Character)]));

        // The lookup matches entry id, provider and data type together, so entry 3 is found as a
        // character but not as an anime.
        Assert.Equal(3, (await images.GetDataForProviderAsync(3, DataProviders.AniList, DataTypes.Character)).EntryId);
        Assert.Null(await images.GetDataForProviderAsync(3, DataProviders.AniList, DataTypes.Anime));
        // Both anime images were saved after the cutoff a minute back; the character image is left
        // out by its data type.
        Assert.Equal([1, 2], (await images.GetIdsUpdatedAfterDateAsync(since, DataProviders.AniList, DataTypes.Anime)).Order());

        // Deleting marks entry 2 rather than removing it, so it is still returned with IsDeleted
        // set.
        await images.BatchDeleteEntriesAsync(DataProviders.AniList, DataTypes.Anime, [2]);
        Assert.Equal([2], (await images.GetAllDataForProviderAsync(DataProviders.AniList)).Where(x => x.IsDeleted != null).Select(x => x.EntryId));
        // Deleting everything for the provider marks every entry the same way.
        await images.DeleteAllEntriesForProviderAsync(DataProviders.AniList);
        Assert.All(await images.GetAllDataForProviderAsync(DataProviders.AniList), x => Assert.NotNull(x.IsDeleted));
    }

    /// <summary>
    /// Starts a container on a new folder and returns its repository manager.
    /// </summary>
    private static async Task<IRepositoryManager> StartAsync()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        return container.Resolve<IRepositoryManager>();
    }

    /// <summary>
    /// Stores drive D first so its id is set, then a primary root with order 1 on it; the returned
    /// root has its id from the save.
    /// </summary>
    internal static async Task<DomainStorageRoot> AddRootAsync(IRepositoryManager manager, string directory)
    {
        var drive = new DomainDrive { DriveLetter = 'D', DriveType = DriveType.SolidState, BusType = DriveBus.Sata };
        await manager.RetrieveRootRepository().AddOrUpdateDriveAsync(drive);
        var root = new DomainStorageRoot { Directory = directory, DriveId = drive.Id, RootType = RootType.Primary, RootOrder = 1 };
        Assert.True(await manager.RetrieveRootRepository().AddOrUpdateAsync(root));
        return root;
    }

    /// <summary>
    /// Each cast pair becomes a main character with one Japanese seiyuu, and every anime shares the
    /// same season.
    /// </summary>
    private static DomainAnime Anime(int id, DataProviders provider, string title, params (int Character, int Seiyuu)[] cast) => new()
    {
        Id = id, Provider = provider, Title = title, Season = "Spring 2024", LastUpdate = DateTime.Now,
        Characters = cast.Select(x => new DomainShortCharacterInformation
        {
            Id = x.Character, CharacterName = $"Character {x.Character}", CharacterType = "Main",
            Seiyuu = [new DomainShortSeiyuuInformation { Id = x.Seiyuu, Name = $"Seiyuu {x.Seiyuu}", Language = "Japanese" }]
        }).ToList()
    };

    /// <summary>
    /// The anime-list entry and the seiyuu list each join the character to one anime and one
    /// seiyuu.
    /// </summary>
    private static DomainCharacter Character(int id, DataProviders provider, int animeId, int seiyuuId) => new()
    {
        Id = id, Provider = provider, Name = $"Character {id}", LastUpdate = DateTime.Now,
        Animeography = [new DomainOgraphyEntry { Id = animeId, Provider = provider, RoleType = "Supporting" }],
        Seiyuu = [new DomainShortSeiyuuInformation { Id = seiyuuId, Name = $"Seiyuu {seiyuuId}", Language = "Japanese" }]
    };

    private static DomainSeiyuu Seiyuu(int id, DataProviders provider, int animeId, int characterId) => new()
    {
        Id = id, Provider = provider, Name = $"Seiyuu {id}", LastUpdate = DateTime.Now,
        Roles = [new DomainSeiyuuRole { AnimeId = animeId, CharacterId = characterId, CharacterName = $"Character {characterId}", RoleType = "Main" }]
    };

    /// <summary>
    /// The first title is marked main and the rest official.
    /// </summary>
    private static AnidbTitleCollection Titles(int id, params string[] titles) => new()
    {
        Id = id, LastUpdate = DateTime.Now,
        Titles = titles.Select((x, i) => new AnidbTitle { Title = x, Type = i == 0 ? "main" : "official", Language = "x-jat" }).ToList()
    };

    /// <summary>
    /// Every mapping is for AniList anime 1, with provider episodes equal to the AniDB episodes.
    /// </summary>
    private static DomainAnimeMapping Mapping(int anidbId, string anidbEpisodes) => new(1, DataProviders.AniList)
    {
        AnidbId = anidbId, AnidbEpisodes = anidbEpisodes, AnidbEpisodeType = "Normal", ProviderEpisodes = anidbEpisodes, LastUpdate = DateTime.Now
    };

    /// <summary>
    /// The fingerprint equals the file name, so files built with different names differ.
    /// </summary>
    private static DomainUserFileModel UserFile(int rootId, int knownFileId, string filename) => new()
    {
        RootId = rootId, KnownFileId = knownFileId, Folder = "/anime/Alpha", Filename = filename, Ed2K = "ed2k", Size = 700,
        Fingerprint = filename, LastUpdate = DateTime.Now
    };

    /// <summary>
    /// All images are for AniList and are told apart by entry id and data type.
    /// </summary>
    private static ImageData Image(int entryId, DataTypes dataType) => new()
    {
        EntryId = entryId, DataType = dataType, Provider = DataProviders.AniList, LastUpdate = DateTime.Now
    };
}
