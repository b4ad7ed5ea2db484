/*
 * Tests that start the application's container in a new folder through TestStart, fill its
 * repositories, then resolve the Controls' view contexts and drive them the way their panes would.
 * Focus changes go through IFocusManager, drops go straight to each drag module's delegates,
 * dialog answers are preset on Dialogs, and grid selections are written into private fields by
 * reflection. Each test then checks the contexts and what was stored. Reactions that happen in the
 * background are awaited with Until on a condition, and a fixed delay is used only where nothing
 * should change. Some tests also start an AniDB UDP host or a Misaka Network host and build the
 * container against them.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using EnumConverter = NorveRix.Controls.Converters.EnumConverter;
using NorveRix.Controls;
using AnidbUdpServer;
using MisakaNetworkServer;
using NorveRix.Controls.CharacterView;
using NorveRix.Controls.ControlsFiles.ImportFlow;
using NorveRix.Controls.ControlsMediaPlayback;
using NorveRix.Controls.Mapping;
using NorveRix.Controls.Queues;
using NorveRix.Controls.SeiyuuView;
using NorveRix.Controls.Shared.ShapingHelper;
using NorveRix.Controls.SharedContext;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.Anime;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.DragAndDrop;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Files;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.MediaPlayback;
using NorveRix.Repository.Interfaces;
using VaraniumSharp.DependencyInjection;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.Interfaces.Caching;
using VaraniumSharp.WinUI.DragAndDrop;
using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using VaraniumSharp.WinUI.SortModule;
using Xunit;
using static NorveRix.Tests.ManagementJobTests;
using MisakaNetwork.TransferModels.Enumerations;
using MisakaNetwork.TransferModels.Unified;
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
using NorveRix.Models.Anidb;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Blacklist;
using NorveRix.Models.MediaInfo;
using NorveRix.Models.Roots;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Settings.Performance;
using VaraniumSharp.Interfaces.GenericHelpers;
using DataProviders = NorveRix.Models.Enumerations.DataProviders;
using MisakaProvider = MisakaNetwork.TransferModels.Enumerations.DataProviders;

namespace NorveRix.Tests;

/// <summary>
///     The Controls' jobs through the contexts its panes bind to, as the start's container builds them.
/// </summary>
public class ControlsTests
{
    [Fact]
    public async Task EveryContextResolvesFromTheStart()
    {
        // Every test starts its own container in a new folder, so no stored data or settings carry
        // over from another test.
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        // Collects every concrete class in the Controls assembly whose name ends in "Context".
        // System.Text.Json source-generated serializer contexts also end in "Context", so
        // subclasses of JsonSerializerContext are left out.
        var contexts = typeof(PropertyChangedNotificationInterceptor).Assembly.GetTypes()
            .Where(x => x.Name.EndsWith("Context", StringComparison.Ordinal) && x is { IsClass: true, IsAbstract: false }
                                                                          && !x.IsSubclassOf(typeof(JsonSerializerContext)))
            .ToList();
        // Guards the reflection filter: an empty list would let Assert.All pass with nothing
        // resolved, so the test first requires that more than fifteen contexts were found.
        Assert.True(contexts.Count > 15);
        // Resolving each type must give an instance of exactly that type. A context that is not
        // registered, or one whose dependencies cannot be built, fails here.
        Assert.All(contexts, x => Assert.IsType(x, container.Resolve(x)));
    }

    [Fact]
    public async Task QueuesAreListedRenamedFilledReorderedAndDeleted()
    {
        // Three AniList anime (ids 1, 2 and 3) are stored before any pane is resolved, so the
        // queue drop below has titles to show.
        var container = await StartWithAnimeAsync(Anime(1, "Alpha"), Anime(2, "Beta"), Anime(3, "Gamma"));
        var queues = container.Resolve<IQueueManager>();
        await queues.AddNewNamedQueueAsync("Later");
        await queues.AddNewNamedQueueAsync("Soon");
        var list = container.Resolve<QueueListContext>();
        var view = container.Resolve<QueueContext>();
        var dialogs = (Dialogs)container.Resolve<IDialogs>();
        // The queue list is expected in name order. After the rename below, "Asap" sorts ahead of
        // "Later", which is why the selected queue moves from index 1 to index 0.
        Assert.Equal(["Later", "Soon"], list.QueueManager.Queues.Select(x => x.DomainQueue.Name));

        // Renamed through the dialog's answer; an empty name is refused.
        list.SelectedItem = list.QueueManager.Queues[1];
        // The dialog never opens here. RenameSelectedQueueAsync takes this preset answer as the
        // user's input, so the empty answer must leave the name "Soon" unchanged.
        dialogs.TextInputAnswerWithoutUi = "";
        await list.RenameSelectedQueueAsync();
        dialogs.TextInputAnswerWithoutUi = "Asap";
        await list.RenameSelectedQueueAsync();
        // Only the second rename took effect, and the list re-sorted once it did.
        Assert.Equal(["Asap", "Later"], list.QueueManager.Queues.Select(x => x.DomainQueue.Name));
        // The selection follows the renamed queue rather than staying on the index it had before.
        Assert.Equal("Asap", list.SelectedItem?.DomainQueue.Name);

        // Anime dropped on a queue; what isn't anime is left out.
        await list.DragModule.InternalDataDropFunc!([Drag(1), Drag(2), Drag(3), new DragData { DataType = nameof(DataTypes.Character), IntegerIdentifier = 1 }], 0);
        // The drop is persisted and shown in the background, so the test waits for the viewed
        // queue to fill instead of asserting at once.
        await Until(() => view.Queue?.QueueEntries.Count == 3);
        Assert.True(view.Queue!.QueueBeingViewed);
        Assert.Equal(["Alpha", "Beta", "Gamma"], view.Queue.QueueEntries.Select(x => x.DomainAnime.Title));
        // The totals follow from the seeded anime: 3 entries × 12 episodes = 36 episodes, and 36 ×
        // 24 minutes × 60 = 51,840 seconds, so each seeded anime counts as twelve 24-minute
        // episodes.
        Assert.Equal((3, 36, 36 * 24 * 60L), (view.Queue.DomainQueue.ItemsInQueue, view.Queue.DomainQueue.TotalEpisodes, view.Queue.DomainQueue.TotalDurationInSeconds));

        // An entry deleted, then the order changed as the list does it: removed and put back elsewhere.
        view.SelectedItem = view.Queue.QueueEntries[1];
        Assert.True(view.EnableDeleteButton);
        // Deleting index 1 removes Beta (id 2), which leaves [1, 3].
        await view.DeleteSelectedEntryAsync();
        var gamma = view.Queue.QueueEntries[1];
        // RemoveAt followed by Insert is the same pair of collection changes a list reorder
        // raises. Moving Gamma to the front turns [1, 3] into [3, 1].
        view.Queue.QueueEntries.RemoveAt(1);
        view.Queue.QueueEntries.Insert(0, gamma);
        var repository = container.Resolve<IRepositoryManager>().RetrieveQueueRepository();
        // The new order is saved asynchronously, so the test waits until the stored queue returns
        // AniList ids [3, 1]. That shows both the deletion and the move were persisted.
        await Until(async () => (await repository.GetByIdAsync(view.Queue.Id))?.GetAnimeIdsInQueue(DataProviders.AniList) is [3, 1]);
        Assert.Equal(2, view.Queue.DomainQueue.ItemsInQueue);

        // Deleted once the user confirms.
        await list.DeleteSelectedQueueAsync();
        // No confirmation answer has been set yet, so this first delete is declined and both
        // queues remain.
        Assert.Equal(2, list.QueueManager.Queues.Count);
        dialogs.ConfirmationAnswerWithoutUi = true;
        await list.DeleteSelectedQueueAsync();
        // Once confirmation is preset to true, the selected queue, "Asap", is the one removed.
        Assert.Equal(["Later"], list.QueueManager.Queues.Select(x => x.DomainQueue.Name));
    }

    [Fact]
    public async Task TitlesFollowTheFocusedAnime()
    {
        var alpha = Anime(1, "Alpha");
        // Gives Alpha one English title and two synonyms, so the display model has titles to
        // report; Beta keeps none.
        alpha.OtherTitles = new DomainAnimeTitles { English = ["Alpha EN"], Synonyms = ["Arufa", "A"] };
        var container = await StartWithAnimeAsync(alpha, Anime(2, "Beta"));
        var focus = container.Resolve<IFocusManager>();
        var context = container.Resolve<AnimeDisplayModelContext>();
        var changes = new List<string?>();
        // Records every property the context reports changed, so the test can check that the bound
        // CurrentDisplayModel raised a change.
        context.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        // The third argument names the caller that set the focus; this test uses its own class
        // name.
        await focus.SetFocusAsync(1, DataTypes.Anime, nameof(ControlsTests));
        await Until(() => context.CurrentDisplayModel?.Id == 1);
        var titles = context.CurrentDisplayModel!.DomainAnime.OtherTitles;
        // HasEnglish is true from the English list set above. HasJapanese is false because no
        // Japanese title was given.
        Assert.Equal(("Alpha", true, false), (context.CurrentDisplayModel.DomainAnime.Title, titles.HasEnglish, titles.HasJapanese));
        // GetAllTitles is expected to give the English title first, followed by the synonyms in
        // the order they were set.
        Assert.Equal(["Alpha EN", "Arufa", "A"], titles.GetAllTitles());
        Assert.Contains(nameof(AnimeDisplayModelContext.CurrentDisplayModel), changes);

        // A focused character leaves the anime shown; an unknown anime shows none.
        await focus.SetFocusAsync(5, DataTypes.Character, nameof(ControlsTests));
        // Anime 2 is focused after the character, so the context must have ignored the character
        // focus and still react to the next anime.
        await focus.SetFocusAsync(2, DataTypes.Anime, nameof(ControlsTests));
        await Until(() => context.CurrentDisplayModel?.Id == 2);
        Assert.False(context.CurrentDisplayModel!.DomainAnime.OtherTitles.HasEnglish);
        await focus.SetFocusAsync(99, DataTypes.Anime, nameof(ControlsTests));
        // No anime is stored under id 99, so the shown model must be cleared rather than left on
        // Beta.
        await Until(() => context.CurrentDisplayModel is null);
    }

    [Fact]
    public async Task CharactersAndSeiyuuOfTheFocusedAnimeAreShownAndShaped()
    {
        // The cast pairs link characters 10 and 11 with seiyuu 100 and 101 in Alpha, and character
        // 12 with seiyuu 100 in Beta. The later checks rely on these links: character 11 gives
        // [101], and seiyuu 100 gives [10, 12].
        var container = await StartWithAnimeAsync(Anime(1, "Alpha", cast: [(10, 100), (11, 101)]), Anime(2, "Beta", cast: (12, 100)));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveCharacterRepository(DataProviders.AniList).BatchAddOrUpdateAsync([Character(10, 1, 100), Character(11, 1, 101), Character(12, 2, 100)]));
        Assert.True(await repositories.RetrieveSeiyuuRepository(DataProviders.AniList).BatchAddOrUpdateAsync([Seiyuu(100, 1, 10), Seiyuu(101, 1, 11)]));
        var focus = container.Resolve<IFocusManager>();
        var characters = container.Resolve<CharacterViewContext>();
        var seiyuu = container.Resolve<SeiyuuViewContext>();
        // No grid here: the modules shape the collection view alone.
        await characters.InitAsync(null!);
        await seiyuu.InitAsync(null!);

        await focus.SetFocusAsync(1, DataTypes.Anime, nameof(ControlsTests));
        // Both panes load in the background after the focus change, so the test waits until each
        // pane shows Alpha's two entries.
        await Until(() => characters.CharacterCount == 2 && seiyuu.SeiyuuCount == 2);
        Assert.Equal(("Alpha", "Alpha"), (characters.DisplayInfo, seiyuu.DisplayInfo));
        Assert.Equal([10, 11], Ids(characters.CollectionView.View));

        // The models carry no shaping attributes, so the sort module offers no entry to keep a stored direction: one is
        // put in its place.
        characters.SortablePropertyModule.AvailableShapingEntries.Add(new SortableShapingEntry { PropertyName = "Id" });
        // Restoring a descending sort on Id reverses the view from [10, 11] to [11, 10].
        ShapingHelper.InitSortOrder(characters.SortablePropertyModule, [new SortEntryStorageModel { PropertyName = "Id", SortDirection = ListSortDirection.Descending }]);
        Assert.Equal([11, 10], Ids(characters.CollectionView.View));
        ShapingHelper.InitGroupOrder(seiyuu.GroupingPropertyModule, [new GroupEntryStorageModel { PropertyName = "Id" }]);
        // Grouping by Id turns each seiyuu id into a group key, so the keys come back as the
        // strings "100" and "101".
        Assert.Equal(["100", "101"], seiyuu.CollectionView.Groups.Select(x => x.Key));
        // A filter value of "11" keeps only character 11. The next line passes an empty filter
        // list so the later checks see the whole view again.
        ShapingHelper.InitFilters(characters.FilterablePropertyModule, [new FilterEntryStorageModel { PropertyName = "Id", FilterValue = "11" }]);
        Assert.Equal([11], Ids(characters.CollectionView.View));
        ShapingHelper.InitFilters(characters.FilterablePropertyModule, []);

        // A character chosen shows its seiyuu; with anime turned off the characters stay when another anime is focused.
        characters.AnimeAllowed = false;
        characters.SelectedItem = characters.CollectionView.View.Cast<CharacterDisplayModel>().Single(x => x.Id == 11);
        // Selecting character 11 makes the seiyuu pane show only that character's seiyuu, and its
        // header changes to name the character.
        await Until(() => seiyuu.DisplayInfo == "Character 11");
        Assert.Equal([101], Ids(seiyuu.CollectionView.View));
        await focus.SetFocusAsync(2, DataTypes.Anime, nameof(ControlsTests));
        await Until(() => seiyuu.DisplayInfo == "Beta");
        // The seiyuu pane has moved to Beta, but the characters pane still shows Alpha's two
        // characters.
        Assert.Equal(("Alpha", 2), (characters.DisplayInfo, characters.CharacterCount));

        // A seiyuu chosen shows its characters; an unknown seiyuu changes nothing.
        seiyuu.SelectedItem = seiyuu.CollectionView.View.Cast<SeiyuuDisplayModel>().Single();
        await Until(() => characters.DisplayInfo == "Seiyuu 100");
        // Characters 10 and 12 belong to different anime, so their order in the view is not fixed;
        // the ids are sorted before comparing.
        Assert.Equal([10, 12], Ids(characters.CollectionView.View).Order());
        await focus.SetFocusAsync(999, DataTypes.Seiyuu, nameof(ControlsTests));
        // Nothing should change after focusing an unknown seiyuu, so there is no condition to wait
        // for. A fixed pause gives any wrong reaction time to show before the check.
        await Task.Delay(200);
        Assert.Equal("Seiyuu 100", characters.DisplayInfo);
    }

    [Fact]
    public async Task MappingsOfTheFocusedAnimeAreAddedEditedSavedCancelledRemovedAndAutoMapped()
    {
        // The Misaka Network host holds the mappings that are saved, and the test reads its data
        // directly to see what arrived. Disposing it at the end of the test stops it.
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData());
        var container = await StandInTests.StartAsync(misaka);
        await StandInTests.SignInAsync(container);
        var repositories = container.Resolve<IRepositoryManager>();
        var beta = Anime(2, "Beta");
        // Beta gets MAL id 77, and the AniDB anime 600 below lists the same MAL id. The automatic
        // mapping at the end of this test uses that shared id to match the two.
        beta.Resources.AniListMalId = 77;
        var anidbBeta = Anime(600, "Beta", "Spring 2024");
        (anidbBeta.Provider, anidbBeta.Resources.MalIds) = (DataProviders.Anidb, [77]);
        Assert.True(await repositories.RetrieveAnimeRepository(DataProviders.AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha"), beta]));
        Assert.True(await repositories.RetrieveAnimeRepository(DataProviders.Anidb).BatchAddOrUpdateAsync([anidbBeta]));
        // Alpha starts with two stored mappings, to AniDB 500 and 501, so the pane has two rows
        // before any edit.
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([Mapping(1, 500, "1-12", "1-12"), Mapping(1, 501, "13-24", "1-12")]));
        var focus = container.Resolve<IFocusManager>();
        var context = container.Resolve<AnimeMappingContext>();

        await focus.SetFocusAsync(1, DataTypes.Anime, nameof(ControlsTests));
        // The mappings load in the background once Alpha is focused.
        await Until(() => context.AnimeMappings.Count == 2);
        // Mappings are edited from the provider's side: AniList is shown, so the AniDB ids head the rows.
        Assert.Equal((true, StaticStrings.AnidbId), (context.ButtonsEnabled, context.IdText));

        // One added; cancelling asks the main window for confirmation (Windows only), so here nothing is undone.
        context.AddNewMapping();
        Assert.True(context.CollectionHasChanges);
        await context.CancelChanges();
        // The new row stays after the cancel, so the collection now holds the two stored rows and
        // the added one.
        Assert.Equal(3, context.AnimeMappings.Count);

        // Edited and saved: an id that is no number chooses nothing; Save comes on with the row's tick, and the
        // Misaka Network has the three. The saved row keeps the AniDB title it was saved with.
        var added = context.AnimeMappings[2];
        // An id that is not a number must not look up a title, so the row stays in the New state.
        added.DisplayId = "x";
        await added.DomainAnimeMapping.SearchForAnidbTitleAsync();
        Assert.Equal(EditState.New, added.DomainAnimeMapping.EditState);
        added.DisplayId = "502";
        await added.DomainAnimeMapping.SearchForAnidbTitleAsync();
        (added.DomainAnimeMapping.AnidbEpisodes, added.DomainAnimeMapping.ProviderEpisodes) = ("1-3", "13-15");
        // Save stays off after the episode ranges are typed; it turns on only once the ranges are
        // expanded into episode mappings by the row's tick.
        Assert.False(context.SaveButtonEnabled);
        added.DomainAnimeMapping.ExpandEpisodesIntoEpisodeMappings();
        Assert.True(context.SaveButtonEnabled);
        // The title found for AniDB 502 is kept so it can be compared with the row that is
        // reloaded after the save.
        var title = added.DisplayTitle;
        context.SaveAnimeMappings();
        // Saving is started without being awaited, so the test waits on the host's data until
        // Alpha's mapping holds three detail rows.
        await Until(() => misaka.Data.Mappings.SingleOrDefault(x => x.ProviderId == 1)?.MappingDetails.Count == 3);
        Assert.Contains(misaka.Data.Mappings.Single().MappingDetails, x => x is { AnidbId: 502, AnidbEpisodes: "1-3" });
        // After the save the pane reloads its rows and turns the grid back on. The next steps need
        // that reload to have finished.
        await Until(() => context.AnimeMappings.Count == 3 && context.GridEnabled);
        Assert.Equal(title, context.AnimeMappings.Single(x => x.DomainAnimeMapping.AnidbId == 502).DisplayTitle);

        // A stored row edited: its tick turns Save and Cancel on, and the edit is saved the same way.
        var stored = context.AnimeMappings.Single(x => x.DomainAnimeMapping.AnidbId == 501).DomainAnimeMapping;
        // Narrowing the stored 501 row's range and pressing its tick marks it as changed. This
        // turns on both Save and Cancel.
        stored.ProviderEpisodes = "1-11";
        stored.ExpandEpisodesIntoEpisodeMappings();
        Assert.True(context.SaveButtonEnabled && context.CollectionHasChanges);
        context.SaveAnimeMappings();
        await Until(() => misaka.Data.Mappings.Single().MappingDetails.Any(x => x is { AnidbId: 501, ProviderEpisodes: "1-11" }));

        // One removed and the rest saved.
        await Until(() => context.AnimeMappings.Count == 3 && context.GridEnabled);
        context.AnimeMappings.Single(x => x.DomainAnimeMapping.AnidbId == 500).DomainAnimeMapping.Remove();
        Assert.True(context.SaveButtonEnabled);
        context.SaveAnimeMappings();
        // The host must end with exactly AniDB 501 and 502 for Alpha, which shows that the removed
        // 500 row was deleted and not only hidden.
        await Until(() => misaka.Data.Mappings.Single(x => x.ProviderId == 1).MappingDetails.Select(x => x.AnidbId).Order().SequenceEqual([501, 502]));

        // The automatic mapping maps the second anime by its MAL id.
        await focus.SetFocusAsync(2, DataTypes.Anime, nameof(ControlsTests));
        // Beta has no stored mappings, so the pane empties and turns on the automatic mapping.
        await Until(() => context.AnimeMappings.Count == 0 && context.AutoMapEnabled);
        await context.RunAutoMappingAsync();
        await Until(() => context.AnimeMappings.Count == 1);
        // The automatic mapping found AniDB 600 through the shared MAL id and mapped episodes
        // 1-12.
        Assert.Equal((600, "1-12"), (context.AnimeMappings[0].DomainAnimeMapping.AnidbId, context.AnimeMappings[0].DomainAnimeMapping.AnidbEpisodes));
        // The automatic mapping is also sent to the host, under provider id 2.
        await Until(() => misaka.Data.Mappings.Any(x => x.ProviderId == 2));
    }

    [Fact]
    public async Task ANewMappingRowTellsThePaneWhenItsIdIsTypedAndItsTickPressed()
    {
        var container = await StartWithAnimeAsync(Anime(1, "Alpha"));
        var context = container.Resolve<AnimeMappingContext>();
        await container.Resolve<IFocusManager>().SetFocusAsync(1, DataTypes.Anime, nameof(ControlsTests));
        // A new row can only be added once the focused anime's mappings have loaded and the
        // buttons are on.
        await Until(() => context.ButtonsEnabled);
        context.AddNewMapping();
        var row = context.AnimeMappings.Single();
        var changes = new List<string?>();
        // The handler is attached to the row's domain mapping, which is the object the row's
        // controls bind to, so only that object's change notices are recorded.
        row.DomainAnimeMapping.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        // The episode boxes and the tick bind these OneWay: typing the AniDB id enables them.
        row.DisplayId = "500";
        Assert.Contains(nameof(DomainAnimeMapping.EpisodeInputsEnabled), changes);
        Assert.Contains(nameof(DomainAnimeMapping.SaveButtonEnabled), changes);
        // Typing the id alone must not report an edit-state change. That notice comes only with
        // the tick below.
        Assert.DoesNotContain(nameof(DomainAnimeMapping.EditState), changes);
        // The row's border follows its edit state.
        row.DomainAnimeMapping.ExpandEpisodesIntoEpisodeMappings();
        Assert.Contains(nameof(DomainAnimeMapping.EditState), changes);
    }

    [Fact]
    public async Task AnAnimeFocusedOutsideTheShownQueueStaysFocused()
    {
        var container = await StartWithAnimeAsync(Anime(1, "Alpha"), Anime(2, "Beta"));
        await container.Resolve<IQueueManager>().AddNewNamedQueueAsync("Later");
        var list = container.Resolve<QueueListContext>();
        var view = container.Resolve<QueueContext>();
        // The queue must be selected before the drop so that the queue view shows the queue that
        // fills.
        list.SelectedItem = list.QueueManager.Queues[0];
        await list.DragModule.InternalDataDropFunc!([Drag(1)], 0);
        await Until(() => view.Queue?.QueueEntries.Count == 1);
        // Selecting the queue entry focuses Alpha from the queue pane.
        view.SelectedItem = view.Queue!.QueueEntries[0];

        // Another pane focuses an anime the queue doesn't hold: the queue's selection is cleared, the focus kept.
        var focus = container.Resolve<IFocusManager>();
        await focus.SetFocusAsync(2, DataTypes.Anime, nameof(ControlsTests));
        // SetFocusAsync is awaited, and the selection is checked straight after without waiting.
        // The queue's reaction is expected to be complete by the time the focus call returns.
        Assert.Null(view.SelectedItem);
        // Clearing the queue's selection must not move the focus back; anime 2 stays focused.
        Assert.Equal(2, focus.GetCurrentlyFocusedEntry(DataTypes.Anime)?.Id);
    }

    [Fact]
    public async Task ThePlaylistIsFilledFromDropsAndPlayedInTheConfiguredPlayer()
    {
        // Folders gives a series folder, a drop zone and a library. The two episode files are
        // written into the series folder before it is moved.
        var (series, dropZone, library) = StandInTests.Folders();
        var episodes = new[] { StandInTests.Video(series, "[Group] Alpha - 01.mkv", 1), StandInTests.Video(series, "[Group] Alpha - 02.mkv", 2) };
        // The AniDB UDP host knows both files, so the import can identify them as episodes 1 and
        // 2. Disposing it at the end of the test stops it.
        using var anidb = AnidbUdpHost.Start(new AnidbData { Files = [StandInTests.AnidbFile(episodes[0], 1), StandInTests.AnidbFile(episodes[1], 2)] });
        var updated = new DateTime(2024, 4, 1);
        await using var misaka = await MisakaNetworkHost.StartAsync(new MisakaNetworkData
        {
            Anime = [StandInTests.Anime(21, MisakaNetwork.TransferModels.Enumerations.DataProviders.AniList, "Alpha", updated)],
            Mappings = [StandInTests.Mapping(21, 1, "Alpha", updated)]
        });
        // The container watches the drop zone and imports into the library.
        var container = await StandInTests.StartImportAsync(misaka, anidb, dropZone, library);
        // Moving the whole series folder into the drop zone is what starts the import of both
        // episodes.
        Directory.Move(series, Path.Combine(dropZone, "Alpha"));
        var files = container.Resolve<IFileCache>();
        // The files are imported in the background, so the test waits until both of anime 21's
        // files are linked to a known file.
        await Until(async () => (await files.RetrieveEntryItemAsync(21))?.Files.Count(x => x.KnownFile is not null) == 2);
        var second = (await files.RetrieveEntryItemAsync(21))!.Files.Single(x => x.KnownFile!.EpisodeNumber == 2);
        // The stand-in's anime carry no type; the mapping's episodes are TV. Held, the anime stays in the cache as set.
        (await container.Resolve<IGlobalCache>().RetrieveEntryItemAsync(21))!.DomainAnime.Type = "TV";

        // The player configured as the default one is the one the controls connect to.
        var port = StandInTests.FreePort();
        // The driver id is a fixed value, and the port is a free local one that the player is told
        // about through the environment below.
        var driver = new MediaPlayerDriverSettings
        {
            ConfigurationGuid = Guid.NewGuid(), ConfigurationName = "MPC-HC", DriverId = new Guid("5609a49b-2de3-41a8-bfdd-3db8e3464add"),
            ExecutablePath = Path.Combine(AppContext.BaseDirectory, "mpc-hc64"), Port = port
        };
        // The blank first entry shows that the controls select the entry whose ConfigurationGuid
        // matches DefaultSettingId, not the first entry in the list.
        var options = new SharedPlaybackOptions { AvailableSettings = [new MediaPlayerDriverSettings(), driver], DefaultSettingId = driver.ConfigurationGuid };
        // The playback options are stored as JSON under their setting name, the same form in which
        // the controls load them.
        Assert.True(await container.Resolve<ISettingManager>().SaveSettingsAsync(new DomainSettingModel(SharedPlaybackOptions.SettingName) { Value = JsonSerializer.Serialize(options) }));
        var controls = container.Resolve<MediaPlayerControlContext>();
        var playlist = container.Resolve<PlaylistContext>();
        // The controls were resolved after the setting was saved, so they pick up the configured
        // driver, and connecting is enabled.
        Assert.Equal(("MPC-HC", true), (controls.SelectedDriver?.ConfigurationName, controls.ConnectButtonEnabled));

        // The anime dropped gives its next episode; a file dropped gives itself; anime and files together give nothing.
        var fileDrag = new DragData
        {
            DataType = nameof(DataTypes.File), IntegerIdentifier = second.Id,
            StringIdentifier = JsonSerializer.Serialize(new FileAnimeDragData { AnimeId = 21, AnimeTitle = "Alpha", AnimeType = "TV" })
        };
        // A drag that mixes anime and files is refused while hovering, and a drop of the same data
        // then leaves the playlist empty.
        Assert.False(playlist.DragModule.InternalDragOverFunc!(0, [Drag(21), fileDrag]));
        await playlist.DragModule.InternalDataDropFunc!([Drag(21), fileDrag], 0);
        Assert.Empty(playlist.MediaPlayerManager.Playlist);
        // Dropping the anime alone adds its next episode, which is episode 1 because nothing has
        // been watched.
        await playlist.DragModule.InternalDataDropFunc!([Drag(21)], 0);
        // A file dragged from the files pane while no anime is shown there carries no anime: it is left out.
        var first = (await files.RetrieveEntryItemAsync(21))!.Files.Single(x => x.KnownFile!.EpisodeNumber == 1);
        // The drop at index 1 places the second episode after the first one. The entry with an
        // empty StringIdentifier carries no anime data and is skipped.
        await playlist.DragModule.InternalDataDropFunc!([new DragData { DataType = nameof(DataTypes.File), IntegerIdentifier = first.Id, StringIdentifier = "" }, fileDrag], 1);
        Assert.Equal([1, 2], playlist.MediaPlayerManager.Playlist.Select(x => x.AttachedFile!.KnownFile!.EpisodeNumber));

        // These variables are set on the test process before Play starts the player, so a player
        // process started from here inherits them. The finally block clears them again.
        var environment = new Dictionary<string, string> { ["MPCHC_PORT"] = port.ToString(), ["MPCHC_EXIT_ON_DISCONNECT"] = "1" };
        foreach (var (name, value) in environment)
        {
            Environment.SetEnvironmentVariable(name, value);
        }

        try
        {
            // Play connects to the player first and plays the first episode; the connect button then disconnects.
            await controls.PlayPauseAsync();
            // PlayPauseAsync connects first when no player is connected, so the manager reports a
            // connection as soon as the call returns.
            Assert.True(controls.MediaPlayerManager.IsConnected);
            var player = controls.MediaPlayerManager.MediaPlayer!;
            // Only the file name is compared, since the player may report the playing file under a
            // different form of the same path.
            await Until(() => player.IsPlaying && Path.GetFileName(player.CurrentFile) == Path.GetFileName(playlist.MediaPlayerManager.Playlist[0].AttachedFile!.FilePath));
            // A second PlayPauseAsync on a playing player pauses it.
            await controls.PlayPauseAsync();
            await Until(() => player.IsPaused);
            await controls.MediaPlayerManager.StopPlaybackAsync();
            await Until(() => player.IsStopped);
            // While connected, the connect button disconnects, so this call ends the connection.
            await controls.ConnectToMediaPlayerAsync();
            await Until(() => !controls.MediaPlayerManager.IsConnected);
        }
        finally
        {
            // Runs even when an assertion above fails, so the player connection and the
            // process-wide variables are not left behind for later tests.
            controls.MediaPlayerManager.MediaPlayer?.Disconnect();
            foreach (var name in environment.Keys)
            {
                Environment.SetEnvironmentVariable(name, null);
            }
        }
    }

    [Fact]
    public async Task ImportTicketsAreCountedByStepAndTheSelectedOneIsDetailed()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        var context = container.Resolve<ImportTicketViewerContext>();
        // Null stands for the grid argument. Before any root is added, the viewer holds no
        // tickets.
        await context.InitAsync(null!);
        Assert.Equal(0, context.TotalItems);

        var library = Path.Combine(folder, "library");
        Directory.CreateDirectory(library);
        foreach (var seed in new[] { 1, 2 })
        {
            // Each seed gives a different video's bytes, so the two files are separate files.
            await File.WriteAllBytesAsync(Path.Combine(library, $"Alpha - 0{seed}.mkv"), Video(seed));
        }

        // Adding the library as a root starts a scan ticket, and the scan then creates an import
        // ticket for each file.
        var (_, flow) = await AddRootAsync(container, library);
        // The root's scan and a ticket for each file, each counted under the status of its step.
        await Until(() => context.TotalItems == 3 && context.CollectionView.View.Count == 3 && flow.GetStepCounts().Sum(x => x.Value) == 3);
        // Every ticket falls under exactly one of the six status counters, so together they add to
        // three. The error counter must equal the flow's Failed count, and GetValueOrDefault gives
        // 0 when no step has failed.
        await Until(() => context.FlowCompletedItems + context.RunningItems + context.WaitingItems + context.ErrorItems + context.WaitingForFeedbackItems + context.WontProcessItems == 3
                          && context.ErrorItems == flow.GetStepCounts().GetValueOrDefault(ProcessingStepStatus.Failed));

        // The details panes show the first ticket selected in the viewer.
        var tickets = flow.ExecuteLockedQuery(x => x.Where(z => z.Operation == FileOperation.Import).OrderBy(z => z.Filename).ToList());
        context.SetSelectedItems(tickets);
        // Selecting in the viewer hands the same tickets, in the same order, to the flow that the
        // detail panes read.
        Assert.Equal(tickets, flow.SelectedItems);
        context.SetSelectedItems([tickets[1]]);
        var shown = Assert.Single(flow.SelectedItems);
        // The detailed ticket carries its file name, its folder, and the drive letter of its
        // root's drive.
        Assert.Equal(("Alpha - 02.mkv", library, '/'), (shown.Filename, shown.Folder, shown.Root?.Drive?.DriveLetter));
        context.SetSelectedItems([]);
        Assert.Empty(flow.SelectedItems);
    }

    [Fact]
    public async Task DraggedAnimeAreDroppedIntoAQueueInPlaceOnce()
    {
        var container = await StartWithAnimeAsync(Anime(1, "Alpha"), Anime(2, "Beta"), Anime(3, "Gamma"), Anime(4, "Delta"));
        await container.Resolve<IQueueManager>().AddNewNamedQueueAsync("Later");
        var list = container.Resolve<QueueListContext>();
        var view = container.Resolve<QueueContext>();
        // The drag data the anime panes' items carry, as the drag start writes it.
        var anime = (await container.Resolve<IGlobalCache>().RetrieveEntryItemsAsync([1, 2, 3, 4])).OrderBy(x => x.Id).Select(Drag).ToList();
        // The range [..2] takes the first two entries, ids 1 and 2, and the drop targets queue
        // index 0 before the queue is selected.
        await list.DragModule.InternalDataDropFunc!(anime[..2], 0);
        list.SelectedItem = list.QueueManager.Queues[0];
        await Until(() => view.Queue?.QueueEntries.Count == 2);

        // Over the queue list a drop is allowed while something dragged is not in the queue; over no queue it is not.
        Assert.False(list.DragModule.InternalDragOverFunc!(0, anime[..2]));
        // Anime 3 is not in the queue yet, so the drop is allowed and the queue under the pointer
        // is marked as hovered.
        Assert.True(list.DragModule.InternalDragOverFunc!(0, [anime[0], anime[2]]));
        Assert.True(list.QueueManager.Queues[0].IsHovered);
        // Index 5 is past the only queue, so there is no queue to drop on.
        Assert.False(list.DragModule.InternalDragOverFunc!(5, [anime[2]]));

        // Into the queue's view the anime go where they are dropped, and then count as in the queue; a file is no anime.
        var file = Drag(new DomainUserFileModel { Id = 3 });
        // The duplicate check returns how many dragged anime are already in the queue: here both
        // of the two.
        Assert.Equal(2, view.DragModule.InternalDropDuplicateCheckFunc!(anime[..2]));
        await view.DragModule.InternalDataDropFunc!([anime[2], anime[3], file], 1);
        // Dropping at index 1 of [1, 2] puts 3 and 4 between them in the order dragged, giving [1,
        // 3, 4, 2]. The file drag is skipped.
        Assert.Equal([1, 3, 4, 2], view.Queue!.QueueEntries.Select(x => x.Id));
        // Once dropped, anime 3 and 4 count as duplicates of entries in the queue.
        Assert.Equal(2, view.DragModule.InternalDropDuplicateCheckFunc!([anime[2], anime[3]]));
        // No save is still reported as running once the drop has been awaited.
        Assert.False(view.SaveInProgress);
    }

    /// <summary>
    /// Starts a new container and stores the given anime in the AniList repository before any pane
    /// is resolved. The anime parameter may be empty.
    /// </summary>
    private static async Task<ContainerSetup> StartWithAnimeAsync(params DomainAnime[] anime)
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        Assert.True(await container.Resolve<IRepositoryManager>().RetrieveAnimeRepository(DataProviders.AniList).BatchAddOrUpdateAsync([.. anime]));
        return container;
    }

    /// <summary>
    /// Casts each view item to ICacheEntry and keeps its Id, so an item that is not a cache entry
    /// throws InvalidCastException instead of being skipped.
    /// </summary>
    private static List<int> Ids(IEnumerable<object> items) => items.Cast<ICacheEntry>().Select(x => x.Id).ToList();

    /// <summary>
    /// Builds the drag data of an anime: its data type name and its id, with no string payload.
    /// </summary>
    private static DragData Drag(int animeId) => new() { DataType = nameof(DataTypes.Anime), IntegerIdentifier = animeId };

    /// <summary>
    /// Copies the item's own entry type and identifier. With a DomainUserFileModel this gives a
    /// drag that is not an anime.
    /// </summary>
    private static DragData Drag(IIntegerDragItem item) => new() { DataType = item.EntryType, IntegerIdentifier = item.Identifier };

    /// <summary>
    /// Shortens the provider used by the later tests' repository calls.
    /// </summary>
    private const DataProviders AniList = DataProviders.AniList;

    [Fact]
    public async Task BlacklistIsListedImportedExportedAndDeleted()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        // The entries are imported in the order b, a. Prints sorts the fingerprints, which is why
        // they come back as a, b.
        Assert.True(await container.Resolve<IBlacklistManager>().ImportBlacklistItemsAsync([Entry("b", "Spam"), Entry("a", "Fake")]));
        var context = container.Resolve<BlacklistManagerContext>();
        await context.InitAsync(null!);
        Assert.Equal(["a", "b"], Prints(context));

        // A text file of "fingerprint|reason" lines; a line with more separators is left out.
        var text = Path.Combine(folder, "in.txt");
        // Each line is split on "|". "c|Dub" is imported, while "d|Raw|extra" has two separators
        // and is skipped, as the next check shows.
        await File.WriteAllTextAsync(text, "c|Dub\r\nd|Raw|extra\r\n");
        await context.ImportBlacklistFromFileAsync(text);
        Assert.Equal(["a", "b", "c"], Prints(context));
        Assert.Equal(3, context.BlacklistEntries);

        // A malformed JSON file fails the import and leaves the buttons enabled.
        await File.WriteAllTextAsync(Path.Combine(folder, "bad.json"), "{");
        // "{" is not valid JSON, so the import fails. The import button must still be enabled
        // afterwards so the user can retry.
        await context.ImportBlacklistFromFileAsync(Path.Combine(folder, "bad.json"));
        Assert.True(context.ImportEnabled);

        await context.ExportBlacklistToFileAsync(Path.Combine(folder, "out.json"));
        await context.ExportBlacklistToFileAsync(Path.Combine(folder, "out.txt"));
        // The text export writes one "fingerprint|reason" line per entry, in fingerprint order,
        // each ending in "\r\n".
        Assert.Equal("a|Fake\r\nb|Spam\r\nc|Dub\r\n", await File.ReadAllTextAsync(Path.Combine(folder, "out.txt")));

        // The view is sorted, so the first two items are "a" and "b". They are written into the
        // context's selection field in place of a grid selection.
        SetSelection(context, context.CollectionView.View.Cast<BlacklistDisplayModel>().Take(2).ToList());
        await context.DeleteEntriesFromBlacklist();
        // The count drops in the background after the deletion, so the test waits for it to reach
        // one.
        await Until(() => context.BlacklistEntries == 1);
        Assert.Equal(["c"], Prints(context));

        // The JSON export brings the deleted entries back.
        await context.ImportBlacklistFromFileAsync(Path.Combine(folder, "out.json"));
        // The manager's stored fingerprints are checked directly, apart from the view, which
        // catches up later.
        Assert.Equal(["a", "b", "c"], (await container.Resolve<IBlacklistManager>().GetAllBlacklistFingerprintsAsync()).Order());
        await Until(() => Prints(context).Count == 3);
    }

    [Fact]
    public async Task BlacklistedFilesAreListedDeletedAndTakenOffTheBlacklist()
    {
        var folder = TestStart.NewFolder();
        var container = await TestStart.StartAsync(folder);
        var repositories = container.Resolve<IRepositoryManager>();
        var root = await RepositoryTests.AddRootAsync(repositories, folder);
        // The three user files below share this one known file; only their names and fingerprints
        // differ.
        var known = await KnownFileAsync(repositories, 500, 1);
        Assert.True(await repositories.RetrieveFileRepository().BatchAddOrUpdateAsync(
            [UserFile(root.Id, known.Id, folder, "a.mkv"), UserFile(root.Id, known.Id, folder, "b.mkv"), UserFile(root.Id, known.Id, folder, "c.mkv")]));
        var blacklist = container.Resolve<IBlacklistManager>();
        Assert.True(await blacklist.ImportBlacklistItemsAsync([Entry("a.mkv", "Spam"), Entry("b.mkv", "Fake")]));

        var context = container.Resolve<BlacklistItemsContext>();
        await context.InitAsync(null!);
        // Only files whose fingerprint is on the blacklist are listed, so "c.mkv" is left out.
        Assert.Equal(["a.mkv", "b.mkv"], Files(context).Select(x => x.Fingerprint).Order());
        Assert.Equal("Spam", Files(context).Single(x => x.Fingerprint == "a.mkv").BlacklistReason);
        Assert.Equal(2, context.BlacklistedItems);

        SetSelection(context, Files(context).Where(x => x.Fingerprint == "a.mkv").ToList());
        await context.RemoveSelectedFilesFromBlacklistAsync();
        Assert.Equal(["b.mkv"], Files(context).Select(x => x.Fingerprint));
        // Taking a file off the blacklist removes its fingerprint from the manager as well as the
        // file from the list.
        Assert.Equal(["b.mkv"], await blacklist.GetAllBlacklistFingerprintsAsync());

        // A blacklisted file is handed to the import flow for deletion.
        SetSelection(context, Files(context).ToList());
        // Deleting does not remove the file directly: it queues an import-flow ticket with the
        // Delete operation for the file's full path.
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
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([Mapping(1, 500, "1-12", "1-12"), Mapping(2, 600, "1-12", "1-12")]));
        var root = await RepositoryTests.AddRootAsync(repositories, folder);
        // Files a1 and a2 are episodes 1 and 2 of AniDB 500, which is mapped to anime 1, and b1 is
        // episode 1 of AniDB 600, which is mapped to anime 2.
        var known = new[] { await KnownFileAsync(repositories, 500, 1), await KnownFileAsync(repositories, 500, 2), await KnownFileAsync(repositories, 600, 1) };

        Assert.True(await repositories.RetrieveFileRepository().BatchAddOrUpdateAsync(
            [UserFile(root.Id, known[0].Id, folder, "a1.mkv"), UserFile(root.Id, known[1].Id, folder, "a2.mkv"), UserFile(root.Id, known[2].Id, folder, "b1.mkv")]));

        var context = container.Resolve<UserFilesContext>();
        await context.InitAsync(null!);
        // Nothing is focused yet, so the view starts empty.
        Assert.Empty(context.CollectionView.View);
        var focus = container.Resolve<IFocusManager>();
        await focus.SetFocusAsync(1, DataTypes.Anime, "Test");
        // Focusing anime 1 lists only the files of its mapped AniDB anime, which gives two files.
        await Until(() => context.TotalFileCount == 2);
        Assert.Equal(["a1.mkv", "a2.mkv"], Files(context).Select(x => x.Filename).Order());

        // Each listed file carries the collection's context menu, acting on the files selected.
        var menuFactory = typeof(DomainUserFileModel).GetField("_contextMenuFactory", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!;
        Assert.All(Files(context), x => Assert.NotNull(menuFactory.GetValue(x)));
        context.SetSelectedItems(Files(context).Take(1).ToList());
        // The selected count follows the selection handed to the context.
        Assert.Equal(1, context.SelectedFileCount);

        await focus.SetFocusAsync(2, DataTypes.Anime, "Test");
        // Focusing anime 2 replaces the list rather than adding to it.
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
        // The monitor's view is read once. The same token objects are checked again after they are
        // taken and returned, so their holders must update in place.
        var listed = context.CollectionView.View.Cast<NorveRix.Models.Tokens.ResourceProcessingToken>().ToList();
        // Ten generic tokens are expected to be listed from the start.
        Assert.Equal(10, listed.Count(x => x.Type == TokenType.Generic));

        var held = new[] { tokens.GetGenericToken("Hasher", CancellationToken.None), tokens.GetGenericToken("Mover", CancellationToken.None) };
        // Each token taken is shown with the name of the caller that holds it.
        Assert.Equal(["Hasher", "Mover"], held.Select(x => listed.Single(z => z.Id == x.Id).Holder));
        tokens.ReturnToken(held[0]);
        // A returned token is shown as held by the token manager again.
        Assert.Equal(nameof(NorveRix.Management.Managers.Roots.ResourceTokenManager), listed.Single(x => x.Id == held[0].Id).Holder);
        // A drive no token was made for has none to give.
        Assert.Throws<ArgumentException>(() => tokens.GetDriveToken("Hasher", 'Z', CancellationToken.None));
    }

    [Fact]
    public async Task FocusedAnimeSessionsAreShownAndOneRenamed()
    {
        // The computer id assistant is replaced with a fixed one before anything is resolved.
        var container = await TestStart.StartAsync(TestStart.NewFolder(), x => x.RegisterInstance<IComputerIdAssistant>(new FixedComputerId()));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha"), Anime(2, "Beta")]));
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([Mapping(1, 500, "1-12", "1-12"), Mapping(2, 600, "1-12", "1-12")]));
        var watchManager = container.Resolve<IWatchManager>();
        await watchManager.MarkEpisodeAsWatchedAsync(1, 1);
        // One episode of each anime is marked as watched, so each anime has one watch session.
        await watchManager.MarkEpisodeAsWatchedAsync(2, 1);

        var focus = container.Resolve<IFocusManager>();
        var context = container.Resolve<WatchSessionContext>();
        await focus.SetFocusAsync(2, DataTypes.Anime, "Test");
        // Anime 2 is focused first and then anime 1, so the context must replace its model when
        // the focus moves.
        await Until(() => context.DisplayModel?.Id == 2);
        await focus.SetFocusAsync(1, DataTypes.Anime, "Test");
        await Until(() => context.DisplayModel?.Id == 1);
        // The first anime has exactly the one session started by the watch above.
        var session = Assert.Single(context.DisplayModel!.WatchSessions);

        // The rename dialog needs the main window's XamlRoot (Windows only): without it nothing is asked or renamed.
        var dialogs = (Dialogs)container.Resolve<IDialogs>();
        dialogs.TextInputAnswerWithoutUi = "Rewatch";
        session.RequestRename();
        // Nothing should be renamed, so there is no condition to wait on. The pause gives a rename
        // that should not happen time to show.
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
        // Records the paths that would be opened, instead of starting a browser.
        var browser = new RecordingProcesses();
        var container = await StandInTests.StartAsync(misaka, x => x.RegisterInstance<IStaticMethodWrapper>(browser));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(21, "Alpha")]));
        // The mapping to AniDB 500 is the primary one, so the AniDB link shows that id.
        Assert.True(await repositories.RetrieveAnimeMappingRepository().BatchAddOrUpdateAsync([Mapping(21, 500, "1-12", "1-12", primary: true)]));
        await StandInTests.SignInAsync(container);

        var context = container.Resolve<SourceLinkContext>();
        // The details list holds the AniDB entry first and the AniList entry second.
        var (anidb, aniList) = (context.AnimeDetails[0], context.AnimeDetails[1]);
        // An id nothing is stored under leaves the links empty.
        var focus = container.Resolve<IFocusManager>();
        await focus.SetFocusAsync(99, DataTypes.Anime, "Test");
        // With no anime under id 99, the AniList entry shows the Unknown text and cannot be
        // opened.
        await Until(() => aniList.EntryId == StaticStrings.Unknown && !aniList.CanOpen);
        await focus.SetFocusAsync(21, DataTypes.Anime, "Test");
        // Focusing anime 21 fills both entries: the AniList id from the anime and the AniDB id
        // from its primary mapping.
        await Until(() => aniList is { EntryId: "21", CanOpen: true, CanRefresh: true } && anidb.EntryId == "500");
        Assert.Equal("Alpha", aniList.Title);

        aniList.OpenInBrowser();
        anidb.OpenInBrowser();
        // Each open hands one path to the wrapper, in call order, so the AniList link comes first
        // and carries "21", and the AniDB link carries "500".
        Assert.Equal(2, browser.Started.Count);
        Assert.Contains("21", browser.Started[0]);
        Assert.Contains("500", browser.Started[1]);

        // The retrieval is started without being awaited, so the test waits until the repository
        // holds the host's newer title.
        aniList.RetrieveAnimeFromMisakaNetwork();
        await Until(async () => (await repositories.RetrieveAnimeRepository(AniList).GetByIdAsync(21))?.Title == "Alpha (new)");
        // Refreshing is turned off while the retrieval runs and is expected to come back on once
        // it ends.
        await Until(() => aniList.CanRefresh);
    }

    [Fact]
    public async Task JsonSettingsTrackChangesPersistAndCancel()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<JsonSettingsContext>();
        // Waits until the settings have loaded their data path and the loads have cleared the
        // unsaved flag.
        await Until(() => context.DataPath != "None" && !context.UnsavedChanges);
        var loaded = context.LogLevel;

        // Setting the loaded value again is not counted as a change.
        context.LogLevel = loaded;
        Assert.False(context.UnsavedChanges);
        // The constructor loads, then loads again through CancelChanges in the background: a change made while a load
        // runs is not counted, so the change is made again until one lands after the loads.
        await Until(() =>
        {
            // Alternating between two values ensures every pass is a real change, since setting
            // the current value again is not counted.
            context.SeqHost = context.SeqHost == "http://127.0.0.1:5341" ? "http://127.0.0.1:5342" : "http://127.0.0.1:5341";
            return context.UnsavedChanges;
        });
        context.CancelChanges();
        // Cancelling reloads the stored settings, which hold neither of the two values set above.
        await Until(() => !context.UnsavedChanges && context.SeqHost is not ("http://127.0.0.1:5341" or "http://127.0.0.1:5342"));

        context.SeqHost = "http://127.0.0.1:5341";
        context.SeqEnabled = true;
        // A successful save clears the unsaved flag, and the stored file is read back to check
        // what was written.
        await context.PersistSettingsAsync();
        Assert.False(context.UnsavedChanges);
        var stored = JsonDocument.Parse(await File.ReadAllTextAsync(container.Resolve<IConfigPathBuilder>().ConfigFilePath)).RootElement;
        Assert.Equal("http://127.0.0.1:5341", stored.GetProperty(nameof(context.SeqHost)).GetString());
        Assert.True(stored.GetProperty(nameof(context.SeqEnabled)).GetBoolean());
        // The log level was not edited, so its loaded value is written back unchanged.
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
            // The selected entry is the level's enum value used as an index. High comes first and
            // Low second, so each pass changes the selection.
            context.SelectedEntry = (int)level;
            await context.SelectionChangedAsync();
            Assert.Equal(level, performance.PerformanceLevel);
            // The chosen level reaches both the running performance manager and the stored
            // options.
            Assert.Equal(level, container.Resolve<ISettingManager>().LoadSettings<PerformanceOptions>(PerformanceOptions.SettingName)!.PerformanceLevel);
        }
    }

    [Fact]
    public async Task DriverConfigurationsAreAddedRemovedSavedAndCancelled()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<MediaPlaybackSettingsContext>();
        var settings = container.Resolve<ISettingManager>();
        // Gives the configuration names from the stored playback options, or an empty list when
        // nothing has been stored under that setting name.
        List<string> Stored() => settings.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName)?.AvailableSettings.Select(x => x.ConfigurationName).ToList() ?? [];

        // Each added configuration becomes the selected one, which is why the name can be set
        // through the selection.
        context.AddNewDriverConfiguration();
        context.SelectedDriverConfiguration!.ConfigurationName = "Desk";
        context.AddNewDriverConfiguration();
        context.SelectedDriverConfiguration!.ConfigurationName = "Laptop";
        context.WatchThreshold = 90;
        await context.SaveSettingsAsync();
        Assert.Equal(["Desk", "Laptop"], Stored());
        // A save turns the save button off until the next change.
        Assert.False(context.EnableSaveButton);

        // Removing with nothing selected does nothing; a removal is kept only once saved.
        context.SelectedDriverConfiguration = null;
        // With nothing selected the removal does nothing, so the next call removes "Desk" from the
        // two configurations.
        context.RemoveDriverConfiguration();
        context.SelectedDriverConfiguration = context.DriverConfigurations[0];
        context.RemoveDriverConfiguration();
        Assert.Equal(["Laptop"], context.DriverConfigurations.Select(x => x.ConfigurationName));
        // Cancel restores the last saved configurations, which brings "Desk" back.
        context.Cancel();
        Assert.Equal(["Desk", "Laptop"], context.DriverConfigurations.Select(x => x.ConfigurationName));
        context.SelectedDriverConfiguration = context.DriverConfigurations[0];
        context.RemoveDriverConfiguration();
        await context.SaveSettingsAsync();
        Assert.Equal(["Laptop"], Stored());
        // The watch threshold set before the first save is still stored after the second save.
        Assert.Equal(90, settings.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName)!.WatchThreshold);
    }

    [Fact]
    public async Task WatchTargetIsEditedSavedAndReverted()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder());
        var context = container.Resolve<WatchSettingContext>();
        // The watch target loads in the background, so the test waits until it is set.
        await Until(() => context.WatchTarget is not null);
        // DayOfWeek runs from Sunday = 0 to Saturday = 6, which makes it an index into the seven
        // per-day values.
        var today = (int)DateTime.Now.DayOfWeek;

        context.WatchTarget!.EpisodesPerDay[today].Value = 3;
        // The modulo wraps the week: on a Saturday, (6 + 1) % 7 = 0 sets Sunday.
        context.WatchTarget.EpisodesPerDay[(today + 1) % 7].Value = 4;
        Assert.True(context.EnableSaveButton);
        await context.SaveChangesAsync();
        Assert.False(context.EnableSaveButton);
        var assistant = container.Resolve<IWatchTargetAssistant>();
        // The saved target is the one the assistant returns for today.
        Assert.Equal(3, (await assistant.GetTargetForDateAsync(DateTime.Now)).EpisodesPerDay[today].Value);

        context.WatchTarget.EpisodesPerDay[today].Value = 9;
        Assert.True(context.EnableCancelButton);
        // Reverting restores the last saved value, 3, rather than a default, and leaves nothing to
        // save.
        context.RevertSettings();
        Assert.Equal(3, context.WatchTarget.EpisodesPerDay[today].Value);
        Assert.False(context.EnableSaveButton);
        // Only the edited copy changed, so the stored target still holds 3.
        Assert.Equal(3, (await assistant.GetTargetForDateAsync(DateTime.Now)).EpisodesPerDay[today].Value);
    }

    [Fact]
    public async Task UserDataIsRebuilt()
    {
        var container = await TestStart.StartAsync(TestStart.NewFolder(), x => x.RegisterInstance<IComputerIdAssistant>(new FixedComputerId()));
        var repositories = container.Resolve<IRepositoryManager>();
        Assert.True(await repositories.RetrieveAnimeRepository(AniList).BatchAddOrUpdateAsync([Anime(1, "Alpha"), Anime(2, "Beta")]));
        var context = container.Resolve<UserDataMaintenanceContext>();

        // The rebuild is awaited, so the button and the progress flag can be checked at once.
        await context.RebuildUserDataAsync();
        Assert.True(context.ButtonEnabled);
        Assert.False(context.RebuildInProgress);
        var userData = container.Resolve<IUserDataCache>();
        foreach (var id in new[] { 1, 2 })
        {
            // Each seeded anime counts twelve expected episodes after the rebuild, matching the
            // twelve episodes per anime in the queue totals above.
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
        // 4000 seconds is 1 hour, 6 minutes and 40 seconds. The long form pads the hours to three
        // digits, giving "001:06:40", while 1500 seconds gives "00:25:00".
        Assert.Equal("001:06:40", BindConverters.ConvertLongSecondsToDuration(4000));
        Assert.Equal("00:25:00", BindConverters.ConvertSecondsToDuration(1500));
        // The number and the " - " in front of the role are removed.
        Assert.Equal("Main", BindConverters.StripNumberFromRole("1 - Main"));
        Assert.Equal("Japanese", BindConverters.ToTitleCase("JAPANESE"));
        Assert.Equal("a, b", BindConverters.ConvertListToString(["a", "b"]));
        // A null date gives an empty string.
        Assert.Equal(string.Empty, BindConverters.ConvertDateTimeToMimetoHighPrecisionDateTime(null));
    }

    /// <summary>
    /// Reads the fingerprints in the view in sorted order, so the checks do not depend on how the
    /// view is sorted.
    /// </summary>
    private static List<string> Prints(BlacklistManagerContext context) =>
        context.CollectionView.View.Cast<BlacklistDisplayModel>().Select(x => x.DomainBlacklistModel.Fingerprint).Order().ToList();

    /// <summary>
    /// Takes any FullShapingContextBase and casts its view items to user files. It is used for the
    /// blacklisted-files and user-files panes.
    /// </summary>
    private static List<DomainUserFileModel> Files(NorveRix.Controls.Shared.UiBases.FullShapingContextBase context) =>
        context.CollectionView.View.Cast<DomainUserFileModel>().ToList();

    /// <summary>
    ///     The grid's selection (GridView.SelectedItems, WinUI) as the context keeps it.
    /// </summary>
    private static void SetSelection<T>(object context, List<T> items) =>
        context.GetType().GetField("_selectedItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.SetValue(context, items);

    /// <summary>
    /// Builds a blacklist entry from a fingerprint and a reason.
    /// </summary>
    private static DomainBlacklistModel Entry(string fingerprint, string reason) => new() { Fingerprint = fingerprint, Reason = reason };

    /// <summary>
    /// Stores an AniDB episode and a known file that points to it, and returns the file. The
    /// repository is expected to assign the file's Id, which callers pass to UserFile.
    /// </summary>
    private static async Task<DomainKnownFileModel> KnownFileAsync(IRepositoryManager repositories, int anidbId, int episode)
    {
        // The episode id is made unique per anime and episode: AniDB 500, episode 2 gives 500 ×
        // 100 + 2 = 50002, and the Ed2K value is "ed2k50002".
        var episodeId = anidbId * 100 + episode;
        await repositories.RetrieveKnownFileRepository().AddOrUpdateAnidbEpisodeAsync(new AnidbEpisode { Id = episodeId, AnidbId = anidbId, EpisodeNumber = $"{episode}" });
        var file = new DomainKnownFileModel
        {
            AnidbAnimeId = anidbId, AnidbEpisodeId = episodeId, Ed2K = $"ed2k{episodeId}", Size = 700, EpisodeNumber = episode, EpisodeType = "Normal", MediaInfo = new MediaItem()
        };
        // The known file must be stored before any user file refers to its Id.
        Assert.True(await repositories.RetrieveKnownFileRepository().AddOrUpdateAsync(file));
        return file;
    }

    /// <summary>
    /// The fingerprint is set to the file name, so blacklist entries made from file names match
    /// these files.
    /// </summary>
    private static DomainUserFileModel UserFile(int rootId, int knownFileId, string folder, string filename) => new()
    {
        RootId = rootId, KnownFileId = knownFileId, Folder = folder, Filename = filename, Ed2K = "ed2k", Size = 700, Fingerprint = filename, LastUpdate = DateTime.Now
    };

    /// <summary>
    ///     In place of the shell: records what would be opened in the browser.
    /// </summary>
    private sealed class RecordingProcesses : IStaticMethodWrapper
    {
        /// <summary>
        /// Holds each path passed in, in call order.
        /// </summary>
        public List<string> Started { get; } = [];

        /// <summary>
        /// Records the path without starting any process.
        /// </summary>
        public void StartProcess(string path) => Started.Add(path);
    }
}
