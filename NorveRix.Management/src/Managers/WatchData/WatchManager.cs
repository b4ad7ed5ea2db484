using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Dialog;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Shared;
using NorveRix.Models;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.User;
using NorveRix.Models.User.WatchHistory;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;
using VaraniumSharp.WinUI.Dialog;

namespace NorveRix.Management.Managers.WatchData;

/// <summary>
/// This is registered as a singleton, so the semaphore and the event subscription are shared by
/// every caller.
/// </summary>
[AutomaticContainerRegistration(typeof(IWatchManager), ServiceReuse.Singleton)]
/// <summary>
/// The WatchManager class is responsible for managing the watching state of anime episodes.
/// It handles marking episodes as watched, updating user data, and managing watch sessions.
/// </summary>
public sealed class WatchManager : IWatchManager, IWatchMethodRelay
{
    private readonly IAnidbUdpAssistant _anidbUdpAssistant;
    private readonly IAnimeMappingCache _animeMappingCache;
    private readonly IApiManager _apiManager;
    private readonly IExtendedDialogs _dialogs;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly IFeedbackManager _feedbackManager;
    private readonly IFileCache _fileCache;
    private readonly IGlobalCache _globalCache;
    private readonly ILastKnownPositionCache _lastKnownPositionCache;
    private readonly ILogger _logger;
    private readonly IProviderManager _providerManager;
    /// <summary>
    /// This semaphore starts at 1 and is shared by the date-change and delete dialogs.
    /// </summary>
    private readonly SemaphoreSlim _dispatcherBlock = new(1);
    private readonly IUserDataCache _userDataCache;
    private readonly IWatchEntryCache _watchEntryCache;
    private readonly IWatchHistoryCache _watchHistoryCache;
    private readonly IWatchSessionCache _watchSessionCache;
    private readonly IWatchTargetAssistant _watchTargetAssistant;
    private readonly XamlRootHelper _xamlRootHelper;
    public event EventHandler<UserWatchEntryModel>? WatchEntryDeleted;
    public event EventHandler<UserWatchEntryModel>? WatchEntryUpdated;
    /// <summary>
    /// Initializes a new instance of the WatchManager class with the specified caches, anidb assistant and dispatcher queue helper.
    /// </summary>
    /// <param name="watchSessionCache">The watch session cache to use.</param>
    /// <param name="watchEntryCache">The watch entry cache to use.</param>
    /// <param name="watchHistoryCache">The watch history cache to use.</param>
    /// <param name="userDataCache">The user data cache to use.</param>
    /// <param name="globalCache">The global cache to use.</param>
    /// <param name="fileCache">The file cache to use.</param>
    /// <param name="logger">The logger to use.</param>
    /// <param name="feedbackManager">The feedback manager to use.</param>
    /// <param name="animeMappingCache">The anime mapping cache to use.</param>
    /// <param name="apiManager">The API manager to use.</param>
    /// <param name="anidbUdpAssistant">The anidb assistant to use.</param>
    /// <param name="dispatcherQueueHelper">The dispatcher queue helper to use.</param>
    /// <param name="dialogs">The dialogs interface to use.</param>
    /// <param name="xamlRootHelper">The xaml root helper to use.</param>
    /// <param name="watchTargetAssistant">The watch target assistant to use.</param>
    /// <param name="providerManager">The provider manager to use.</param>
    /// <param name="lastKnownPositionCache">The last known position cache to use.</param>
    public WatchManager(IWatchSessionCache watchSessionCache, IWatchEntryCache watchEntryCache, IWatchHistoryCache watchHistoryCache, IUserDataCache userDataCache, IGlobalCache globalCache, IFileCache fileCache, ILogger logger, IFeedbackManager feedbackManager, IAnimeMappingCache animeMappingCache, IApiManager apiManager, IAnidbUdpAssistant anidbUdpAssistant, DispatcherQueueHelper dispatcherQueueHelper, IExtendedDialogs dialogs, XamlRootHelper xamlRootHelper, IWatchTargetAssistant watchTargetAssistant, IProviderManager providerManager, ILastKnownPositionCache lastKnownPositionCache)
    {
        _watchSessionCache = watchSessionCache;
        _watchEntryCache = watchEntryCache;
        _watchHistoryCache = watchHistoryCache;
        _userDataCache = userDataCache;
        _globalCache = globalCache;
        _fileCache = fileCache;
        _feedbackManager = feedbackManager;
        _animeMappingCache = animeMappingCache;
        _apiManager = apiManager;
        _anidbUdpAssistant = anidbUdpAssistant;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _dialogs = dialogs;
        _xamlRootHelper = xamlRootHelper;
        _watchTargetAssistant = watchTargetAssistant;
        _providerManager = providerManager;
        _lastKnownPositionCache = lastKnownPositionCache;
        _logger = logger.ForContext<WatchManager>();

        // The handler stays subscribed for the whole life of this singleton.
        _watchTargetAssistant.WatchTargetChanged += WatchTargetAssistantOnWatchTargetChanged;
    }
    /// <summary>
    /// Loads the watch sessions for a specific anime if they have not been loaded already.
    /// </summary>
    /// <param name="anime">The anime display model for which to load watch sessions.</param>
    /// <returns>A task that represents the asynchronous loading operation.</returns>
    public async Task LoadWatchSessionForAnimeAsync(AnimeDisplayModel anime)
    {
        // Sessions are loaded only once per display model.
        if (anime.WatchSessionLoaded)
        {
            return;
        }

        anime.WatchSessions = await _watchSessionCache.RetrieveEntryItemAsync(anime.Id).ConfigureAwait(false);
    }
    /// <summary>
    /// Marks an anime as being re-watched by the user.
    /// </summary>
    /// <param name="animeId">The identifier of the anime to mark as re-watching.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task MarkAnimeAsRewatchingAsync(int animeId)
    {
        var userData = await _userDataCache.RetrieveEntryItemAsync(animeId).ConfigureAwait(false);
        if (userData is null)
        {
            return;
        }

        userData.CurrentWatchStatus = WatchStatus.Watching;
        userData.EpisodesWatched = 0;
        // MinValue and MaxValue are the "not started" and "not finished" values that
        // MarkAnEpisodeAsWatchedAsync looks for. Episode 1 then restamps the start, and the last
        // episode restamps the finish and TimesWatched.
        userData.StartedWatching = DateTime.MinValue;
        userData.FinishedWatching = DateTime.MaxValue;
        userData.LastUpdate = DateTime.Now;
        await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
        // The stored playback position is cleared so a rewatch does not resume mid-series.
        await _lastKnownPositionCache.ResetWatchPositionForAnimeAsync(animeId).ConfigureAwait(false);
    }
    /// <summary>
    /// Marks a specific episode of an anime as watched.
    /// </summary>
    /// <param name="animeId">The identifier of the anime.</param>
    /// <param name="episodeNumber">The number of the episode to mark as watched.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task MarkEpisodeAsWatchedAsync(int animeId, int episodeNumber)
    {
        await MarkAnEpisodeAsWatchedAsync(animeId, episodeNumber).ConfigureAwait(false);
    }
    /// <summary>
    /// Marks the next episode of an anime as watched.
    /// </summary>
    /// <param name="animeId">The identifier of the anime.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task MarkNextEpisodeAsWatchedAsync(int animeId)
    {
        await MarkAnEpisodeAsWatchedAsync(animeId).ConfigureAwait(false);
    }
    /// <summary>
    /// Saves the user data associated with the watch manager.
    /// </summary>
    /// <param name="userData">The user data to be saved.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task SaveUserDataAsync(UserData userData)
    {
        await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
    }
    /// <summary>
    /// Marks an episode of an anime as watched by the user.
    /// </summary>
    /// <param name="animeId">The identifier of the anime.</param>
    /// <param name="episodeNumber">The episode number to mark as watched.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task MarkAnEpisodeAsWatchedAsync(int animeId, int? episodeNumber = null)
    {
        var anime = await _globalCache.RetrieveEntryItemAsync(animeId).ConfigureAwait(false);
        if (anime is null)
        {
            _logger.Error("Could not find anime with id {AnimeId}", animeId);
            return;
        }
        try
        {
            // The value 0 is only a placeholder. When no episode number is given, it is always
            // replaced by the next episode below or the method returns.
            var innerNumber = episodeNumber ?? default;
            if (!episodeNumber.HasValue)
            {
                var (success, nextNumber, message) = FindNextEpisodeToWatch(anime);
                if (!success)
                {
                    _feedbackManager.CreateCloseableFeedbackEntry("Watch Next Episode Error", message, FeedbackIconNames.FeedbackError, message);
                    return;
                }
                innerNumber = nextNumber;
            }

            // The session is updated first so that the watch entry can carry its WatchSessionId. A
            // null session still yields an entry, with no session link.
            var session = await UpdateSessionOnEpisodeWatchedAsync(anime, innerNumber, anime.DomainAnime.Type).ConfigureAwait(false);
            var episode = await GetNextEpisodeFileAsync(anime, innerNumber, anime.DomainAnime.Type, false).ConfigureAwait(false);
            var watchEntry = await CreateWatchEntryAsync(anime, session, innerNumber, episode).ConfigureAwait(false);
            // EpisodesWatched is set even when the session refused the episode, as happens for a
            // non-consecutive number.
            anime.UserData.EpisodesWatched = innerNumber;
            // StartedWatching is stamped only on episode 1, and only while it is still unset.
            // DateTime.MinValue counts as unset, which is the value MarkAnimeAsRewatchingAsync
            // writes.
            if (innerNumber == 1 && (anime.UserData.StartedWatching is null || anime.UserData.StartedWatching == DateTime.MinValue))
            {
                anime.UserData.StartedWatching = DateTime.Now;
            }

            // Finishing is recorded once per run, when the last episode is reached and
            // FinishedWatching is still unset. Null, DateTime.MaxValue and any date in year 9999
            // all count as unset.
            if (innerNumber == anime.DomainAnime.Episodes && (anime.UserData.FinishedWatching is null || anime.UserData.FinishedWatching == DateTime.MaxValue || anime.UserData.FinishedWatching.Value.Year == 9999))
            {
                anime.UserData.CurrentWatchStatus = WatchStatus.Completed;
                anime.UserData.FinishedWatching = DateTime.Now;
                anime.UserData.TimesWatched++;
            }

            // Explicitly saving the changed user data for the anime.
            // This is necessary as the 'last_update' information needs to be updated as well.
            await _globalCache.SaveUserDataAsync(anime.UserData).ConfigureAwait(false);
            // The AniDB push runs in the background. History is only updated when the watch entry
            // was saved.
            MarkEpisodeAsWatchedOnAnidb(episode, innerNumber, anime.DomainAnime.Title, watchEntry?.Id);
            if (watchEntry is not null)
            {
                await UpdateHistoryAsync(watchEntry).ConfigureAwait(false);
            }
        }
        finally
        {
            // This releases the global cache entry retrieved above on every path, including the
            // early return for a failed next-episode lookup.
            _globalCache.EntryNoLongerUsed(animeId);
        }
    }

    /// <summary>
    /// Finds the next episode to watch for the specified anime.
    /// </summary>
    /// <param name="anime">The anime to find the next episode for.</param>
    /// <returns>A tuple containing a boolean indicating success, the next episode number, and an error message if applicable.</returns>
    public (bool success, int nextNumber, string message) FindNextEpisodeToWatch(AnimeDisplayModel anime)
    {
        var userData = anime.UserData;
        return FindNextEpisode(anime, userData.EpisodesWatched);
    }

    /// <summary>
    /// Finds the next episode to watch for a specific anime after the specified episode number.
    /// </summary>
    /// <param name="anime">The anime for which to find the next episode.</param>
    /// <param name="episodeNumber">The current episode number.</param>
    /// <returns>A tuple containing a boolean indicating success, the next episode number, and an error message if unsuccessful.</returns>
    public (bool success, int nextNumber, string message) FindNextEpisodeToWatch(AnimeDisplayModel anime, int episodeNumber)
    {
        return FindNextEpisode(anime, episodeNumber);
    }


    /// <summary>
    /// Retrieves the next episode file for an anime based on the specified episode number and type.
    /// </summary>
    /// <param name="anime">The anime for which to retrieve the next episode file.</param>
    /// <param name="episodeNumber">The number of the episode to retrieve.</param>
    /// <param name="episodeType">The type of the episode to retrieve.</param>
    /// <param name="isOnline">Whether only files on an available root should be considered.</param>
    /// <returns>The next episode file for the specified episode number and type, or null if not found.</returns>
    public async Task<DomainUserFileModel?> GetNextEpisodeFileAsync(AnimeDisplayModel anime, int episodeNumber, string episodeType, bool isOnline)
    {
        await _globalCache.LoadFilesForAnimeAsync(anime).ConfigureAwait(false);
        var episodeTypeString = anime.DomainAnime.Type;
        // get episode file
        var episodes = anime.FileCollection?.Files.Where(x => x.ProviderEpisodeNumber == episodeNumber && x.ProviderEpisodeType == episodeTypeString)
            .OrderBy(x => x.Root?.RootType ?? RootType.Unknown)
            .ThenBy(x => x.Root?.Status ?? RootStatus.Unknown)
            .ToList() ?? [];
        // Candidates are ordered by root type and then by root status. When isOnline is set, the
        // first one whose root is Online or Local wins and null is possible. Otherwise the first one
        // wins regardless of availability.
        var episode = isOnline
            ? episodes.Find(x => x.Root?.Status is RootStatus.Online or RootStatus.Local)
            : episodes.FirstOrDefault();
        
        return episode;
    }

    /// <summary>
    /// Pushes an existing watch entry to the AniDB list.
    /// </summary>
    /// <param name="historyId">The ID of the watch entry to push.</param>
    /// <returns>True if the entry was pushed successfully, false otherwise.</returns>
    public async Task<bool> PushEntryToAnidbAsync(int historyId)
    {
        var entry = await _watchEntryCache.RetrieveEntryItemAsync(historyId).ConfigureAwait(false);
        if (entry?.WatchEntry is null)
        {
            _logger.Error("Could not find watch entry with id {HistoryId}", historyId);
            return false;
        }

        var files = await _fileCache.GetUserFilesByHashAsync(entry.WatchEntry.FileEd2K, entry.WatchEntry.FileSize).ConfigureAwait(false);
        if (files.Count == 0)
        {
            _logger.Error("Could not find file with ed2k {Ed2K} and size {Size} for watch entry {HistoryId}, cannot synchronize to AniDB", entry.WatchEntry.FileEd2K, entry.WatchEntry.FileSize, historyId);
            return false;
        }

        // When several user files share the hash and size, the first one returned is pushed.
        return await HandleAnidbPushAsync(files[0], entry.WatchEntry.Episode, entry.AnimeTitle, historyId).ConfigureAwait(false);
    }

    /// <summary>
    /// Creates a new watch entry for the specified anime based on the provided watch session, episode number, episode file, user data, and file state.
    /// </summary>
    /// <param name="anime">The anime for which to create the watch entry.</param>
    /// <param name="watchSession">The watch session associated with the entry.</param>
    /// <param name="episodeNumber">The episode number of the entry.</param>
    /// <param name="watchedFile">The watched episode file.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task<UserWatchEntryModel?> CreateWatchEntryAsync(AnimeDisplayModel anime, UserWatchSessionModel? watchSession, int episodeNumber, DomainUserFileModel? watchedFile)
    {
        // The ?? binds before the ?: operator. When a session exists, its IsCurrentSession alone
        // decides between Watching and Finished. Only when there is no session does the test
        // Episodes > episodeNumber apply. For example, with no session, episode 12 of 12 is
        // recorded as Finished.
        var watchStatus = watchSession?.IsCurrentSession ?? anime.DomainAnime.Episodes > episodeNumber ? WatchStatus.Watching : WatchStatus.Completed;

        // When the file is not known, the AniDB episode type is derived from the anime's provider
        // type character instead.
        var episodeTypeString = watchedFile?.KnownFile?.EpisodeType ?? AnidbEpisodeType.EpisodeCharacterToType[ProviderEpisodeType.GetProviderEpisodeCharacterForTypeAsString(anime.DomainAnime.Type)];
        // This is a reverse lookup by value. If no pair matches, FirstOrDefault yields the default
        // key.
        var episodeType = AnidbEpisodeType.AniDbApiEpisodeTypeToMimetoAnidbType.FirstOrDefault(x => x.Value == episodeTypeString).Key;
        var anidbId = watchedFile?.KnownFile?.AnidbAnimeId ?? 0;
        var aniDbEpisodeNumber = watchedFile?.KnownFile?.EpisodeNumber ?? 0;
        // Both the AniDB id and the episode number must be nonzero to skip the mapping lookup. An
        // unknown file always goes through the mappings.
        if (anidbId == 0 || aniDbEpisodeNumber == 0)
        {
            var mappings = await _animeMappingCache.GetMappingsForAnimeAsync(anime.Id).ConfigureAwait(false);
            // A mapping that lists this provider episode explicitly is preferred. Failing that,
            // the open-ended mapping of the same type, whose AnidbEpisodes ends in '&', is used.
            var mapping = mappings.Find(x => x.DomainAnimeMapping.EpisodeMappings.Exists(z => z.ProviderEpisode == episodeNumber) && x.DomainAnimeMapping.AnidbEpisodeType == episodeTypeString)
                          ?? mappings.Find(x => x.DomainAnimeMapping.AnidbEpisodeType == episodeTypeString && x.DomainAnimeMapping.AnidbEpisodes.EndsWith('&'));
            if (mapping is null || mapping.DomainAnimeMapping.AnidbId is null)
            {
                _logger.Error("Could not determine AniDB Id for {AnimeId} - {Title} for episode {EpisodeNumber} of type {EpisodeType} - Watch history entry cannot be created", anime.Id, anime.DomainAnime.Title, episodeNumber, episodeTypeString);
                return null;
            }
            anidbId = mapping.DomainAnimeMapping.AnidbId.Value;
            // In an open-ended mapping the episode has no explicit entry, so the provider episode
            // number is used as the AniDB number.
            aniDbEpisodeNumber = mapping.DomainAnimeMapping.EpisodeMappings.Find(x => x.ProviderEpisode == episodeNumber)?.AniDbEpisode ?? episodeNumber;
        }

        // The duration is the file length when known, otherwise minutes × 60. For example, a
        // 24-minute anime gives 1440 seconds, and a null duration is stored as 0.
        var duration = watchedFile?.KnownFile?.FileDetails.FileLength ?? anime.DomainAnime.DurationInMinutes * 60;
        var userWatchEntry = new UserWatchEntryModel
        {
            FileSize = watchedFile?.Size ?? 0,
            AnidbId = anidbId,
            LastUpdate = DateTime.Now,
            AnidbEpisodeType = episodeType,
            DurationInSeconds = duration ?? 0,
            Episode = aniDbEpisodeNumber,
            FileEd2K = watchedFile?.Ed2K ?? string.Empty,
            WatchDate = DateTime.Now,
            WatchStatus = watchStatus,
            WatchSessionId = watchSession?.Id
        };
        // A failed save returns null, and the caller then skips the history update.
        return await _watchEntryCache.SaveReadmodelAsync(userWatchEntry).ConfigureAwait(false) ? userWatchEntry : null;
    }

    /// <summary>
    /// Finds the next episode to watch based on the specified starting episode number.
    /// </summary>
    /// <param name="anime">The anime to find the next episode for.</param>
    /// <param name="episodeNumber">The episode number to start searching from.</param>
    /// <returns>A tuple containing a boolean indicating success, the next episode number, and an error message if applicable.</returns>
    private (bool success, int nextNumber, string message) FindNextEpisode(AnimeDisplayModel anime, int episodeNumber)
    {
        var id = anime.Id;
        var title = anime.DomainAnime.Title;
        var userData = anime.UserData;
        try
        {

            // The limit is ExpectedEpisodes, or EpisodesInCollection
            // when that is unknown. For example, with 12 expected and 12 watched there is no next
            // episode. With the count unknown, 5 files and 5 watched, there is also nothing left.
            if (episodeNumber >= (userData.ExpectedEpisodes ?? userData.EpisodesInCollection))
            {
                if (userData.ExpectedEpisodes is null)
                {
                    _logger.Warning("{Title} has an unknown number of episodes and no episodes are left in the collection. Cannot determine the next episode.", title);
                    return (false, 0, $"{title} no episodes left in the collection.");
                }
                _logger.Information("{Title} has no more episodes to watch", title);
                return (false, 0, $"{title} has no more episodes left.");
            }

            var nextEpisodeNumber = episodeNumber + 1;
            return (true, nextEpisodeNumber, string.Empty);
        }
        finally
        {
            // This releases the user data cache entry for this anime on every path, including the
            // early failure returns.
            _userDataCache.EntryNoLongerUsed(id);
        }
    }

    /// <summary>
    /// Adds the episode file to the AniDB list and marks the watch entry as pushed.
    /// </summary>
    /// <param name="episode">The file of the watched episode.</param>
    /// <param name="episodeNumber">The number of the watched episode.</param>
    /// <param name="animeTitle">The title of the anime.</param>
    /// <param name="historyId">The ID of the watch entry, if any.</param>
    /// <returns>True if the file was added successfully, false otherwise.</returns>
    private async Task<bool> HandleAnidbPushAsync(DomainUserFileModel episode, int episodeNumber, string animeTitle, int? historyId)
    {
        // The flag passed as watched is true only when the file already has a nonzero MyListId.
        var watched = episode.KnownFile?.FileDetails.MyListId != null && episode.KnownFile?.FileDetails.MyListId != 0;
        var reason = $"Marking episode {episodeNumber} of {animeTitle} as watched";
        var added = await _apiManager.AddFileToAnidbListAsync(TicketPriority.Normal, episode.Ed2K, episode.Size, watched, AnidbUdpFileState.Original, true, DateTime.Now, reason).ConfigureAwait(false);
        // The entry is flagged as pushed only when the add succeeded and there is an entry id. A
        // push without a history id leaves no trace in the watch entry cache.
        if (added && historyId.HasValue)
        { 
            await _watchEntryCache.MarkWatchEntryAsPushedToAnidbAsync(historyId.Value).ConfigureAwait(false);
        }

        return added;
    }

    /// <summary>
    /// Marks an episode as watched on AniDB.
    /// </summary>
    /// <param name="episode">The file of the watched episode.</param>
    /// <param name="episodeNumber">The number of the watched episode.</param>
    /// <param name="animeTitle">The title of the anime.</param>
    /// <param name="historyId">The ID of the watch entry, if any.</param>
    private void MarkEpisodeAsWatchedOnAnidb(DomainUserFileModel? episode, int episodeNumber, string animeTitle, int? historyId)
    {
        // Nothing is sent unless file sync is explicitly enabled and a local file was found for
        // the episode.
        if (_anidbUdpAssistant.GetAnidbOptions()?.SyncFiles != true || episode is null)
        {
            return;
        }

        // This is not awaited, so marking a watch does not wait for the AniDB list request. The
        // returned flag is not observed here.
        _ = Task.Run(async () => { return await HandleAnidbPushAsync(episode, episodeNumber, animeTitle, historyId).ConfigureAwait(false); });
    }

    /// <summary>
    /// Changes the watch status of an anime for a specific user.
    /// </summary>
    /// <param name="animeId">The ID of the anime.</param>
    /// <param name="userData">The user data.</param>
    /// <param name="newStatus">The new watch status to set.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public async Task ChangeAnimeWatchStatusAsync(int animeId, UserData userData, WatchStatus newStatus)
    {
        // The user data changes on the dispatcher queue, and this call waits for that before the
        // data is saved.
        _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
        {
            userData.CurrentWatchStatus = newStatus;
            // TimesWatched and FinishedWatching change for OnHold and Dropped as well as for
            // Finished.
            if (newStatus is WatchStatus.Completed or WatchStatus.Pause or WatchStatus.Dropped)
            {
                userData.TimesWatched++;
                userData.FinishedWatching = DateTime.Now;
            }
        });

        await SaveUserDataAsync(userData);
        var sessions = await _watchSessionCache.RetrieveEntryItemAsync(animeId).ConfigureAwait(false);
        if (sessions is null)
        {
            _logger.Information("No session exist for anime {AnimeId}. No update to session data will be done.", animeId);
            return;
        }
        try
        {
            var currentSession = sessions.GetCurrentSession();
            if (currentSession is null)
            {
                _logger.Information("No current session exist for anime {AnimeId}. No update to session data will be done.", animeId);
                return;
            }

            var needsUpdate = false;
            // Leaving the session closes it. EndEpisode takes the last episode reached, and the
            // session is no longer current.
            if (newStatus is WatchStatus.Completed or WatchStatus.Pause or WatchStatus.Dropped)
            {
                _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
                {
                    currentSession.WatchStatus = newStatus;
                    currentSession.LastUpdate = DateTime.Now;
                    currentSession.EndDate = DateTime.Now;
                    currentSession.EndEpisode = currentSession.CurrentEpisode;
                    currentSession.IsCurrentSession = false;
                });
                needsUpdate = true;
            }

            // Statuses listed in neither group leave the session unchanged and unsaved.
            if (newStatus is WatchStatus.Watching or WatchStatus.Plan_Watching or WatchStatus.Rewatching)
            {
                _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
                {
                    currentSession.WatchStatus = newStatus;
                    currentSession.LastUpdate = DateTime.Now;
                });
                needsUpdate = true;
            }

            if (needsUpdate)
            {
                await _watchSessionCache.SaveReadmodelAsync(sessions).ConfigureAwait(false);
            }
        }
        finally
        {
            // This releases the session cache entry retrieved above, but only after a retrieval
            // that returned something.
            _watchSessionCache.EntryNoLongerUsed(animeId);
        }
    }

    /// <summary>
    /// Rebuilds the sessions for watched entries.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    public async Task RebuildSessionsAsync()
    {
        // All sessions are deleted first, so every session retrieved below starts without the old
        // entries and is rebuilt from the watch entries alone.
        await _watchSessionCache.DeleteAllSessionsAsync().ConfigureAwait(false);
        var groupedEntries = await GetGroupedWatchEntries();
        var listToSave = new List<IEntity>();
        var episodeBinding = new Dictionary<Guid, List<UserWatchEntryModel>>();
        var handledAnimeIds = new List<int>();
        var userIdsToReturn = new List<int>();
        var sessionIdsToReturn = new List<int>();
        foreach (var entry in groupedEntries)
        {
            try
            {
                // Watch entries are grouped by AniDB id, and one AniDB id can map to several
                // provider anime. Each mapping is handled on its own.
                var mappings = await _animeMappingCache.GetMappingsForAnidbIdAsync(entry.Key).ConfigureAwait(false);
                var watchedEpisodes = entry.OrderBy(x => x.WatchDate).ToList();
                foreach (var mapping in mappings)
                {
                    mapping.ExpandEpisodesIntoEpisodeMappings();
                    var session = await _watchSessionCache.RetrieveEntryItemAsync(mapping.ProviderId).ConfigureAwait(false);
                    if (session is null)
                    {
                        _logger.Warning("Could not find session for {ProviderId}", mapping.ProviderId);
                        continue;
                    }
                    // Ids are collected once each so that the cache entries are released in one
                    // pass at the end, however often they were retrieved.
                    if (!sessionIdsToReturn.Contains(mapping.ProviderId)) { sessionIdsToReturn.Add(mapping.ProviderId); }
                    var userData = await _userDataCache.RetrieveEntryItemAsync(mapping.ProviderId).ConfigureAwait(false);
                    if (userData is null)
                    {
                        _logger.Warning("Could not find user data for {ProviderId}", mapping.ProviderId);
                        continue;
                    }
                    if (!userIdsToReturn.Contains(mapping.ProviderId)) { userIdsToReturn.Add(mapping.ProviderId); }

                    var mappingType = AnidbEpisodeType.AniDbApiEpisodeTypeToMimetoAnidbType.FirstOrDefault(x => x.Value == mapping.AnidbEpisodeType);
                    // An entry belongs to this mapping when its AniDB episode type matches and
                    // either its episode is listed or the mapping is open-ended with a trailing
                    // '&'.
                    var mappedWatchedEpisodes = watchedEpisodes.Where(x => mappingType.Key == x.AnidbEpisodeType && (mapping.EpisodeMappings.Any(z => z.AniDbEpisode == x.Episode) || mapping.AnidbEpisodes.EndsWith('&'))).OrderBy(x => x.WatchDate).ToList();

                    var id = mapping.ProviderEpisodeType ?? "TV";
                    if (mappedWatchedEpisodes.Count == 0)
                    {
                        // no session exist, create one to have something to attach future watches to!
                        // only do this if no session exist and user is not currently watching the anime!
                        if (userData.CurrentWatchStatus == WatchStatus.Completed)
                        {
                            var newSession = CreateNewSession(id, userData, session);
                            episodeBinding.Add(newSession.UniqueCreationIdentifier, mappedWatchedEpisodes);
                            handledAnimeIds.Add(mapping.ProviderId);
                            if (!listToSave.Contains(session))
                            {
                                listToSave.Add(session);
                            }
                        }
                        continue;
                    }
                    // Just Bother to do something if any watched episodes exist!
                    if (mappedWatchedEpisodes.Count == userData.ExpectedEpisodes)
                    {
                        // if the number of watched episodes is equal to the expected number of episodes the anime has been fully watched
                        // no need to break it apart into sets
                        var newSession = CreateNewSession(mappedWatchedEpisodes, userData, false, session, id);
                        episodeBinding.Add(newSession.UniqueCreationIdentifier, mappedWatchedEpisodes);
                    }
                    else if (mappedWatchedEpisodes.Count < userData.ExpectedEpisodes ||
                             mappedWatchedEpisodes.Count >= (userData.ExpectedEpisodes ?? 0))
                    {
                        var episodeSets = BreakEpisodesIntoSets(mappedWatchedEpisodes);
                        foreach (var list in episodeSets.Select(x => x.Value))
                        {
                            // The set added last becomes the current session. All earlier sets are
                            // closed.
                            var isCurrent = episodeSets.Last().Value == list;
                            var newSession = CreateNewSession(list, userData, isCurrent, session, id);
                            episodeBinding.Add(newSession.UniqueCreationIdentifier, list);
                        }
                    }
                    // The anime is marked handled so that BuildSessionsForAnimeWithoutHistoryAsync
                    // does not give it a second session.
                    handledAnimeIds.Add(mapping.ProviderId);
                    if (!listToSave.Contains(session)) { listToSave.Add(session); }
                }
            }
            catch (Exception exception)
            {
                // A failure stops only this AniDB id. The remaining groups are still rebuilt.
                _logger.Error(exception, "Error processing anime {AnidbId}", entry.Key);
            }
        }

        // Anime that still have no session get a placeholder here. This step must run after the
        // loop so that handledAnimeIds is complete.
        await BuildSessionsForAnimeWithoutHistoryAsync(handledAnimeIds, listToSave).ConfigureAwait(false);

        if (listToSave.Count > 0)
        {
            await _watchSessionCache.SaveReadmodelsAsync(listToSave).ConfigureAwait(false);
            // Entries read their WatchSessionId from the session models in listToSave, so this
            // step comes after the sessions have been saved.
            await UpdateWatchEntriesWithSessionAsync(listToSave, episodeBinding);
        }

        userIdsToReturn.ForEach(x => _userDataCache.EntryNoLongerUsed(x));
        sessionIdsToReturn.ForEach(x => _watchSessionCache.EntryNoLongerUsed(x));
    }

    /// <summary>
    /// Breaks a list of watched episodes into sets based on their ordering.
    /// </summary>
    /// <param name="sortedEpisodes">A list of watched episodes in a sorted order.</param>
    /// <returns>A dictionary where the keys are the watch dates of the first episode in each set, and the values are lists of episodes.</returns>
    private static Dictionary<DateTime, List<UserWatchEntryModel>> BreakEpisodesIntoSets(List<UserWatchEntryModel> sortedEpisodes)
    {
        var setList = new Dictionary<DateTime, List<UserWatchEntryModel>>();
        do
        {
            // Sets are cut out of the caller's list, so the list is emptied by the time this
            // returns. It must hold at least one entry, because index 0 is read before any check;
            // the caller only reaches this path when the count is above zero.
            var episode = sortedEpisodes[0];
            var episodeList = new List<UserWatchEntryModel> { episode };
            sortedEpisodes.Remove(episode);
            foreach (var entry in sortedEpisodes)
            {
                // A set runs on while episode numbers stay above the first episode of the set, not
                // the previous one. For example, the episodes 1,2,3,1,2 give the sets [1,2,3] and
                // [1,2], and 3,5,4,2 gives [3,5,4] and [2]. The loop stops at the first entry that
                // fails this test.
                if (entry.Episode <= episode.Episode)
                {
                    break;
                }

                episodeList.Add(entry);
            }

            // The key is the watch date of the set's first episode. Two sets that start at the
            // same instant make Dictionary.Add throw.
            setList.Add(episode.WatchDate, episodeList);
            // The first episode was already removed above, so only Count - 1 entries are left to
            // drop from the front of the list.
            sortedEpisodes.RemoveRange(0, episodeList.Count - 1);
        } while (sortedEpisodes.Count > 0);

        return setList;
    }
    /// <summary>
    /// Builds sessions for anime without watch history.
    /// </summary>
    /// <param name="handledIds">The list of handled anime IDs.</param>
    /// <param name="listToSave">The list of entities to save.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task BuildSessionsForAnimeWithoutHistoryAsync(List<int> handledIds, List<IEntity> listToSave)
    {
        var idList = await _watchSessionCache.GetAnimeIdsWithoutWatchSessionAsync().ConfigureAwait(false);
        var idsToHandle = idList.Except(handledIds).ToList();
        var mappings = await _animeMappingCache.GetMappingsForMultipleAnimeAsync(idsToHandle, _providerManager.DisplayProvider).ConfigureAwait(false);
        foreach (var id in idsToHandle)
        {
            // The primary mapping supplies the episode type, and "TV" is used when there is none.
            var animeMappings = mappings.Where(x => x.Key == id).SelectMany(x => x.Value).ToList();
            var mapping = animeMappings.FirstOrDefault(x => x.DomainAnimeMapping.PrimaryMapping);
            var session = await _watchSessionCache.RetrieveEntryItemAsync(id).ConfigureAwait(false);
            var userData = await _userDataCache.RetrieveEntryItemAsync(id).ConfigureAwait(false);
            if (session is not null && userData is not null)
            {
                var type = mapping?.DomainAnimeMapping.ProviderEpisodeType ?? "TV";
                CreateNewSession(type, userData, session);
                if (!listToSave.Contains(session))
                {
                    listToSave.Add(session);
                }
            }
        }
    }

    /// <summary>
    /// Creates a new session for the specified anime.
    /// </summary>
    /// <param name="episodeProviderType">The type of the episode.</param>
    /// <param name="userData">The user data of the anime.</param>
    /// <param name="session">The session model the new session is added to.</param>
    /// <returns>A UserWatchSessionModel representing the newly created session.</returns>
    private UserWatchSessionModel CreateNewSession(string episodeProviderType, UserData userData, WatchSessionDisplayModel session)
    {
        // This placeholder covers the whole series, from episode 1 to the expected count or the
        // collection count. It is always Finished and named "Session 1".
        var newSession = new UserWatchSessionModel
        {
            ProviderEpisodeType = episodeProviderType,
            StartEpisode = 1,
            StartDate = userData.StartedWatching,
            EndDate = userData.FinishedWatching,
            WatchStatus = WatchStatus.Completed,
            LastUpdate = userData.FinishedWatching ?? DateTime.Now,
            IsCurrentSession = false,
            CurrentEpisode = userData.ExpectedEpisodes ?? userData.EpisodesInCollection,
            UserDataId = userData.Id,
            SessionName = "Session 1"
        };
        // The add is queued without waiting for it to run, unlike the other CreateNewSession
        // overload.
        _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
        {
            session.WatchSessions.Add(newSession);
        });
        return newSession;
    }

    /// <summary>
    /// Creates a new session based on the provided watch entries, user data, and current session status.
    /// </summary>
    /// <param name="watchEntries">The watch entries.</param>
    /// <param name="userData">The user data.</param>
    /// <param name="isCurrent">A boolean value indicating whether the session is the most recent one.</param>
    /// <param name="session">The session model the new session is added to.</param>
    /// <param name="episodeType">The eposide type</param>
    /// <returns>The newly created UserWatchSessionModel object representing the session.</returns>
    private UserWatchSessionModel CreateNewSession(List<UserWatchEntryModel> watchEntries, UserData userData, bool isCurrent, WatchSessionDisplayModel session, string episodeType)
    {
        // A set that is complete, or that is not the current one, ends at its last watch date. An
        // open current session gets DateTime.MaxValue as its "not ended" value.
        var lastEpisodeWatchDate = watchEntries.Count == userData.ExpectedEpisodes || !isCurrent ? watchEntries[^1].WatchDate : DateTime.MaxValue;
        // The status is Finished only when the set reaches ExpectedEpisodes. A null
        // ExpectedEpisodes makes the comparison false, which gives Watching.
        var watchStatus = watchEntries.Count >= userData.ExpectedEpisodes ? WatchStatus.Completed : WatchStatus.Watching;
        // Earlier sets that were never finished are recorded as PlanToWatch rather than Watching,
        // so at most the current set shows as being watched.
        if (!isCurrent && watchStatus != WatchStatus.Completed)
        {
            watchStatus = WatchStatus.Plan_Watching;
        }

        // The number comes from the sessions already in the model when this runs. Sessions are
        // therefore numbered in the order they are created within one anime.
        var name = $"Session {session.WatchSessions.Count + 1}";
        var newSession = new UserWatchSessionModel
        {
            ProviderEpisodeType = episodeType,
            StartEpisode = watchEntries[0].Episode,
            StartDate = watchEntries[0].WatchDate,
            EndDate = lastEpisodeWatchDate,
            WatchStatus = watchStatus,
            LastUpdate = watchEntries[^1].WatchDate,
            IsCurrentSession = isCurrent,
            CurrentEpisode = watchEntries[^1].Episode,
            UserDataId = userData.Id,
            SessionName = name,
            EndEpisode = watchEntries[^1].Episode
        };
        
        _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
        {
            session.WatchSessions.Add(newSession);
        });
        return newSession;
    }
    /// <summary>
    /// Deletes an entry from a watch session and updates the session's current episode if necessary.
    /// </summary>
    /// <param name="userWatchEntry">The watch entry to be deleted from the session.</param>
    /// <param name="session">The watch session to which the entry belongs.</param>
    /// <param name="sessionId">The ID of the watch session.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task DeleteEntryFromSessionAsync(WatchEntryDisplayModel userWatchEntry, WatchSessionDisplayModel session, int sessionId)
    {
        var sessionEntry = session.WatchSessions.FirstOrDefault(x => x.Id == sessionId);
        // The session is rolled back only when the deleted entry is the current session's latest
        // episode. For example, deleting episode 5 at CurrentEpisode 5 leaves 4, and deleting 3
        // changes nothing.
        if (sessionEntry is not null && sessionEntry.IsCurrentSession && sessionEntry.CurrentEpisode == userWatchEntry.Episode)
        {
            sessionEntry.CurrentEpisode = userWatchEntry.Episode - 1;
            sessionEntry.LastUpdate = DateTime.Now;
            await _watchSessionCache.SaveReadmodelAsync(session).ConfigureAwait(false);
            var userData = await _userDataCache.GetUserDataByIdAsync(sessionEntry.UserDataId).ConfigureAwait(false);
            if (userData is not null)
            {
                // EpisodesWatched follows the rolled-back session episode, and a null episode
                // becomes 0.
                userData.EpisodesWatched = sessionEntry.CurrentEpisode ?? 0;
                await _userDataCache.SaveReadmodelAsync(userData).ConfigureAwait(false);
            }
        }
    }

    /// <summary>
    /// Gets a list of grouped watch entries asynchronously.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation. The task result contains a list of <see cref="IGrouping{TKey,TElement}"/> object, representing the grouped watch entries.</returns>
    private async Task<List<IGrouping<int, UserWatchEntryModel>>> GetGroupedWatchEntries()
    {
        var list = await _watchEntryCache.GetAllEntriesAsync().ConfigureAwait(false);
        return list.GroupBy(x => x.AnidbId).OrderBy(x => x.Key).ToList();
    }

    /// <summary>
    /// Updates the current session of an anime.
    /// </summary>
    /// <param name="sessions">The sessions of the anime.</param>
    /// <param name="currentSession">The current session to update.</param>
    /// <param name="episodeType">The episode type.</param>
    /// <param name="episodeNumber">The episode number.</param>
    /// <param name="anime">The anime display model.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task UpdateCurrentSessionAsync(WatchSessionDisplayModel sessions, UserWatchSessionModel currentSession, string episodeType, int episodeNumber, AnimeDisplayModel anime)
    {
        try
        {
            // A new session is filled in and added to the model only once. Later calls just move
            // CurrentEpisode on.
            if (currentSession.IsNewSession)
            {
                currentSession.StartDate = DateTime.Now;
                currentSession.ProviderEpisodeType = episodeType;
                currentSession.IsCurrentSession = true;
                currentSession.StartEpisode = episodeNumber;
                currentSession.UserDataId = anime.UserData.Id;
                currentSession.Provider = anime.DomainAnime.Provider;
                currentSession.WatchStatus = WatchStatus.Watching;
                sessions.WatchSessions.Add(currentSession);
                currentSession.IsNewSession = false;
            }

            currentSession.CurrentEpisode = episodeNumber;
            currentSession.EndEpisode = episodeNumber;
            currentSession.LastUpdate = DateTime.Now;
            // Reaching the anime's last episode closes the session as Finished.
            if (episodeNumber == anime.DomainAnime.Episodes)
            {
                currentSession.EndDate = DateTime.Now;
                currentSession.EndEpisode = episodeNumber;
                currentSession.IsCurrentSession = false;
                currentSession.WatchStatus = WatchStatus.Completed;
            }

            await _watchSessionCache.SaveReadmodelAsync(sessions).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // Errors are logged rather than rethrown, so the caller still receives the session.
            _logger.Error(e, "Error updating session for anime {AnimeId} - {Title}", anime.Id, anime.DomainAnime.Title);
        }
    }

    /// <summary>
    /// Updates the session for an anime after an episode has been watched.
    /// </summary>
    /// <param name="anime">The anime for which to update the session.</param>
    /// <param name="episodeNumber">The episode number.</param>
    /// <param name="episodeType">The episode type.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task<UserWatchSessionModel?> UpdateSessionOnEpisodeWatchedAsync(AnimeDisplayModel anime, int episodeNumber, string episodeType)
    {
        var sessions = await _watchSessionCache.RetrieveEntryItemAsync(anime.Id).ConfigureAwait(false);
        if (sessions is null)
        {
            _logger.Error("Could not get sessions for anime {AnimeId} - {Title}", anime.Id, anime.DomainAnime.Title);
            return null;
        }

        try
        {
            // The callers in this class pass the anime's own Type, so this check only refuses
            // other callers' mismatched types.
            if (anime.DomainAnime.Type != episodeType)
            {
                _logger.Warning("{EpisodeType} episode does not match the {AnimeType} for {AnimeId} - {Title}. Watch session will not be updated.",
                    episodeType, anime.DomainAnime.Type, anime.DomainAnime.Id, anime.DomainAnime.Title);
                return null;
            }

            // When there is no current session, a new one is created and named after the count of
            // existing sessions. It is only added to the model in UpdateCurrentSessionAsync.
            var currentSession = sessions.GetCurrentSession() ??
                                 new UserWatchSessionModel { IsNewSession = true, SessionName = $"Session {sessions.WatchSessions.Count + 1}" };
            // Only the episode straight after CurrentEpisode extends the session. For example,
            // with CurrentEpisode 3, episode 4 is accepted but 6 is refused with a feedback entry
            // and null is returned. A session that was just created accepts any episode.
            if (currentSession.CurrentEpisode + 1 == episodeNumber || currentSession.IsNewSession)
            {
                // The session update runs on the dispatcher queue, and this call waits for it to
                // finish before the session is handed back.
                await _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWaitAsync(async () =>
                    await UpdateCurrentSessionAsync(sessions, currentSession, episodeType, episodeNumber, anime).ConfigureAwait(false)).ConfigureAwait(false);
                return currentSession;
            }

            _feedbackManager.CreateCloseableFeedbackEntry("Watch Session Not Updated", $"Episode {episodeNumber} is not next in the session, session will not be updated",
                FeedbackIconNames.FeedbackError, $"{anime.DomainAnime.Id} - {anime.DomainAnime.Title} watch session not updated.");
        }
        finally
        {
            _watchSessionCache.EntryNoLongerUsed(anime.Id);
        }

        return null;
    }

    /// <summary>
    /// Updates the watch entries with session information asynchronously.
    /// </summary>
    /// <param name="listToSave">The list of entities to save.</param>
    /// <param name="episodeBinding">A dictionary containing bindings between entry IDs and lists of entries.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task UpdateWatchEntriesWithSessionAsync(List<IEntity> listToSave,
        Dictionary<Guid, List<UserWatchEntryModel>> episodeBinding)
    {
        var sessionList = listToSave.Cast<WatchSessionDisplayModel>().ToList();
        var entriesToSave = new List<IEntity>();
        foreach (var entry in episodeBinding)
        {
            // Each set of entries finds its session through the UniqueCreationIdentifier assigned
            // when the session was created.
            var sessionEntry = sessionList.FirstOrDefault(x => x.WatchSessions.Any(z => z.UniqueCreationIdentifier == entry.Key));
            if (sessionEntry is null)
            {
                _logger.Warning("Could not find session for entry {EntryId}", entry.Key);
                continue;
            }
            foreach (var userWatchEntry in entry.Value)
            {
                userWatchEntry.WatchSessionId = sessionEntry.WatchSessions.First(x => x.UniqueCreationIdentifier == entry.Key).Id;
                // Each entry is queued for saving only once.
                if (!entriesToSave.Contains(sessionEntry) && !entriesToSave.Contains(userWatchEntry))
                {
                    entriesToSave.Add(userWatchEntry);
                }
            }
        }
        await _watchEntryCache.SaveReadmodelsAsync(entriesToSave).ConfigureAwait(false);
    }

    /// <summary>
    /// Changes the date and time of a watch entry.
    /// </summary>
    /// <param name="historyId">The ID of the watch entry to update.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public async Task ChangeEntryDateAndTimeAsync(int historyId)
    {
        var entry = await _watchEntryCache.RetrieveEntryItemAsync(historyId).ConfigureAwait(false);
        if (entry?.WatchEntry is null)
        {
            _logger.Error("Could not find Watch Entry for {HistoryId}", historyId);
            return;
        }
        DateTime? result = null;
        // This semaphore is taken before the dialog is queued and is released only by the dialog
        // callback, after it has set result. The second WaitAsync below therefore resumes only
        // once the dialog has closed. The finally block in the callback releases it even if the
        // dialog throws, so that wait cannot hang. Because DeleteWatchEntryAsync uses the same
        // semaphore, only one of these dialogs runs at a time.
        await _dispatcherBlock.WaitAsync().ConfigureAwait(true);
        _dispatcherQueueHelper.ExecuteOnDispatcherQueue(async () =>
        {
            try
            {
                var dateResult = await _dialogs.ShowDatePickerDialogAsync("Change Watch Entry Date", $"Change date when episode {entry.Episode} of {entry.AnimeTitle} was watched", entry.WatchDate, true, _xamlRootHelper.XamlRoot).ConfigureAwait(false);
                result = dateResult;
            }
            finally
            {
                _dispatcherBlock.Release();
            }
        });
        try
        {
            // This is the second acquisition. It is given back in the outer finally block, which
            // returns the semaphore to a count of 1 on every path, including a cancelled dialog.
            await _dispatcherBlock.WaitAsync().ConfigureAwait(false);
            if (result is null)
            {
                return;
            }
            var originalDate = entry.WatchDate;
            entry.WatchDate = result.Value;
            entry.WatchEntry.WatchDate = result.Value;
            if (await _watchEntryCache.SaveReadmodelAsync(entry).ConfigureAwait(false))
            {
                await UpdateHistoryOnEntryMoveAsync(originalDate, entry.WatchDate, entry.WatchEntry.DurationInSeconds).ConfigureAwait(false);
                WatchEntryUpdated?.Invoke(this, entry.WatchEntry);
            }
        }
        finally
        {
            _dispatcherBlock.Release();
            _watchEntryCache.EntryNoLongerUsed(historyId);
        }
    }

    /// <summary>
    /// Deletes a watch entry along with its associated session and history entries.
    /// </summary>
    /// <param name="historyId">The unique identifier of the watch entry.</param>
    /// <returns>A task representing the asynchronous operation of deleting a watch entry.</returns>
    public async Task DeleteWatchEntryAsync(int historyId)
    {
        var entry = await _watchEntryCache.RetrieveEntryItemAsync(historyId).ConfigureAwait(false);
        if (entry is null)
        {
            return;
        }

        var (model, sessionId) = await _watchSessionCache.GetWatchSessionByWatchEntryIdAsync(entry.Id).ConfigureAwait(false);
        var result = false;
        // This is the same two-step semaphore handshake as in ChangeEntryDateAndTimeAsync. The
        // confirmation result becomes readable only after the callback has released the semaphore.
        await _dispatcherBlock.WaitAsync().ConfigureAwait(true);
        _dispatcherQueueHelper.ExecuteOnDispatcherQueue(async () =>
        {
            try
            { 
                var functionResult = await _dialogs.ShowConfirmationDialog("Delete entry", $"Delete the entry for {entry.AnimeTitle} episode {entry.Episode} watched on {entry.WatchDate.ToMimetoStandardDateTime()}", _xamlRootHelper.XamlRoot).ConfigureAwait(false);
                result = functionResult;
            }
            finally
            {
                _dispatcherBlock.Release();
            }
        });
        try
        {
            await _dispatcherBlock.WaitAsync().ConfigureAwait(false);
            if (!result)
            {
                return;
            }

            if (await _watchEntryCache.DeleteWatchEntryAsync(historyId).ConfigureAwait(false))
            {
                if (model is not null && sessionId.HasValue)
                {
                    await DeleteEntryFromSessionAsync(entry, model, sessionId.Value).ConfigureAwait(false);
                }

                if (entry.WatchEntry is not null)
                {
                    await DeleteEntryFromHistoryModelsAsync(entry.WatchDate, entry.WatchEntry.DurationInSeconds).ConfigureAwait(false);
                    WatchEntryDeleted?.Invoke(this, entry.WatchEntry);
                }
            }
        }
        finally
        {
            _dispatcherBlock.Release();
        }
    }

    /// <summary>
    /// Rebuilds the watch history asynchronously.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    public async Task RebuildHistoryAsync()
    {
        // The weekly history is rebuilt from the full history, so the full history must be rebuilt
        // first.
        var fullHistory = await RebuildFullHistoryAsync().ConfigureAwait(false);
        await RebuildWeeklyHistoryAsync(fullHistory).ConfigureAwait(false);
    }

    /// <summary>
    /// Adds a watch event to the full history model for the specified watch entry.
    /// </summary>
    /// <param name="entry">The watch entry containing the date, duration, and anime information.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task AddWatchEventToFullHistoryAsync(UserWatchEntryModel entry)
    {
        var key = GenericExtensions.ToWeekKey(entry.WatchDate.GetYearAndWeek());
        // DayOfWeek runs from Sunday = 0 to Saturday = 6 and indexes the seven per-day slots. For
        // example, a Wednesday watch lands in slot 3.
        var day = (int)entry.WatchDate.DayOfWeek;
        var fullHistory = await _watchHistoryCache.GetFullHistoryAsync().ConfigureAwait(false);
        if (!fullHistory.WatchHistoryEpisodes.TryGetValue(key, out var history))
        {
            // A new week gets two seven-slot arrays, episodes and duration, that share the same
            // key, so the duration lookup below always finds its key.
            history = [0, 0, 0, 0, 0, 0, 0];
            fullHistory.WatchHistoryEpisodes.Add(key, history);
            fullHistory.WatchHistoryDuration.Add(key, [0, 0, 0, 0, 0, 0, 0]);
        }

        history[day]++;
        fullHistory.WatchHistoryDuration[key][day] += entry.DurationInSeconds;
        await _watchHistoryCache.SaveFullHistoryAsync(fullHistory).ConfigureAwait(false);
    }

    /// <summary>
    /// Adds a watch event to the weekly watch history for a given watch entry.
    /// </summary>
    /// <param name="entry">The watch entry to add to the weekly watch history.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task AddWatchEventToWeeklyWatchHistoryAsync(UserWatchEntryModel entry)
    {
        var (year, week) = entry.WatchDate.GetYearAndWeek();
        var watchHistory = await _watchHistoryCache.GetWatchHistoryForWeekAsync(year, week).ConfigureAwait(false);
        var watchHistoryWatchDate = entry.WatchDate;
        watchHistory.DailyEpisodes[(int) watchHistoryWatchDate.DayOfWeek]++;
        watchHistory.DailyDuration[(int) watchHistoryWatchDate.DayOfWeek] += entry.DurationInSeconds;
        await _watchHistoryCache.SaveReadmodelAsync(watchHistory).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes an entry from the full history.
    /// </summary>
    /// <param name="entryDate">The date of the entry to delete.</param>
    /// <param name="entryDurationInSeconds">The duration in seconds of the entry to delete.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task DeleteEntryFromFullHistoryAsync(DateTime entryDate, long entryDurationInSeconds)
    {
        var key = GenericExtensions.ToWeekKey(entryDate.GetYearAndWeek());
        var day = (int)entryDate.DayOfWeek;
        var fullHistory = await _watchHistoryCache.GetFullHistoryAsync().ConfigureAwait(false);
        // A week that is not in the full history is left as it is. No counts are changed.
        if (!fullHistory.WatchHistoryEpisodes.TryGetValue(key, out var history))
        {
            return;
        }

        history[day]--;
        fullHistory.WatchHistoryDuration[key][day] -= entryDurationInSeconds;
        await _watchHistoryCache.SaveFullHistoryAsync(fullHistory).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes an entry from the history models.
    /// </summary>
    /// <param name="entryDate">The date of the entry to delete.</param>
    /// <param name="entryDurationInSeconds">The duration of the entry in seconds.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task DeleteEntryFromHistoryModelsAsync(DateTime entryDate, long entryDurationInSeconds)
    {
        await DeleteEntryFromFullHistoryAsync(entryDate, entryDurationInSeconds).ConfigureAwait(false);
        await DeleteEntryFromWeeklyHistoryAsync(entryDate, entryDurationInSeconds).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes an entry from the weekly history.
    /// </summary>
    /// <param name="entryDate">The date of the entry.</param>
    /// <param name="entryDurationInSeconds">The duration of the entry in seconds.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task DeleteEntryFromWeeklyHistoryAsync(DateTime entryDate, long entryDurationInSeconds)
    {
        var (year, week) = entryDate.GetYearAndWeek();
        var watchHistory = await _watchHistoryCache.GetWatchHistoryForWeekAsync(year, week).ConfigureAwait(false);
        var watchHistoryWatchDate = entryDate;
        watchHistory.DailyEpisodes[(int)watchHistoryWatchDate.DayOfWeek]--;
        watchHistory.DailyDuration[(int)watchHistoryWatchDate.DayOfWeek] -= entryDurationInSeconds;
        await _watchHistoryCache.SaveReadmodelAsync(watchHistory).ConfigureAwait(false);
    }

    /// <summary>
    /// Rebuilds the full history of watch entries for a user.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task<UserFullHistoryModel> RebuildFullHistoryAsync()
    {
        var watchEntries = await _watchEntryCache.GetAllEntriesAsync().ConfigureAwait(false);
        var fullHistory = await _watchHistoryCache.GetFullHistoryAsync().ConfigureAwait(false);
        var feedbackEntry = _feedbackManager.CreateProgressFeedbackEntry("Rebuilding Full History", "Rebuilding full watch history", null, watchEntries.Count);
        fullHistory.RebuildModel(watchEntries, processedEntries =>
        {
            feedbackEntry.UpdateProcessedItems(processedEntries);
        });
        await _watchHistoryCache.SaveFullHistoryAsync(fullHistory).ConfigureAwait(false);
        _feedbackManager.RemoveEntry(feedbackEntry);
        return fullHistory;
    }

    /// <summary>
    /// Rebuilds the weekly history asynchronously.
    /// </summary>
    /// <param name="fullHistory">The full history model to rebuild from.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task RebuildWeeklyHistoryAsync(UserFullHistoryModel fullHistory)
    {
        var keys = fullHistory.WatchHistoryEpisodes.Keys.ToList();
        var weekFeedbackEntry = _feedbackManager.CreateProgressFeedbackEntry("Rebuilding Weekly History", "Rebuilding weekly watch history", null, keys.Count);
        var counter = 0;
        var updatedEntries = new List<IEntity>();
        foreach (var key in keys)
        {
            counter++;
            var (year, week) = key.SplitHistoryKey();
            var weeklyHistory = await _watchHistoryCache.GetWatchHistoryForWeekAsync(year, week).ConfigureAwait(false);
            // The target for the date from GetWednesdayOfWeek is applied to the whole week being
            // rebuilt.
            var date = year.GetWednesdayOfWeek(week);
            var target = await _watchTargetAssistant.GetTargetForDateAsync(date).ConfigureAwait(false);
            weeklyHistory.RebuildModel(year, week, fullHistory, target);
            updatedEntries.Add(weeklyHistory);
            weekFeedbackEntry.UpdateProcessedItems(counter);
        }
        // All weeks are saved in one batch after the loop, so a failure part-way through saves
        // none of them.
        await _watchHistoryCache.SaveReadmodelsAsync(updatedEntries).ConfigureAwait(false);
        _feedbackManager.RemoveEntry(weekFeedbackEntry);
    }
    /// <summary>
    /// Updates the watch history with a new watch entry.
    /// </summary>
    /// <param name="entry">The new watch entry to be added.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task UpdateHistoryAsync(UserWatchEntryModel entry)
    {
        await AddWatchEventToWeeklyWatchHistoryAsync(entry).ConfigureAwait(false);
        await AddWatchEventToFullHistoryAsync(entry).ConfigureAwait(false);
    }
    /// <summary>
    /// Updates the history when an entry is moved to a new date.
    /// </summary>
    /// <param name="originalDate">The original date of the entry.</param>
    /// <param name="newDate">The new date of the entry.</param>
    /// <param name="durationInSeconds">The duration of the entry in seconds.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    private async Task UpdateHistoryOnEntryMoveAsync(DateTime originalDate, DateTime newDate, long durationInSeconds)
    {
        // A move is a removal from the old day's slots followed by an addition to the new day's
        // slots. The same duration is used for both, so the totals are unchanged. For example, a
        // 1440-second entry moved from Monday to Friday shifts one episode and 1440 seconds
        // between slots 1 and 5.
        await DeleteEntryFromHistoryModelsAsync(originalDate, durationInSeconds).ConfigureAwait(false);
        await AddWatchEventToFullHistoryAsync(new UserWatchEntryModel { WatchDate = newDate, DurationInSeconds = durationInSeconds }).ConfigureAwait(false);
        await AddWatchEventToWeeklyWatchHistoryAsync(new UserWatchEntryModel { WatchDate = newDate, DurationInSeconds = durationInSeconds }).ConfigureAwait(false);
    }

    /// <summary>
    /// Event handler for the <see cref="IWatchTargetAssistant.WatchTargetChanged"/> event.
    /// <para>Event occurs when the watch target changes for the current week.</para>
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    private async void WatchTargetAssistantOnWatchTargetChanged(object? sender, EventArgs e)
    {
        // Handle the event when the watch target changes
        var now = DateTime.Now;
        var (year, week) = now.GetYearAndWeek();
        var targetForDate = await _watchTargetAssistant.GetTargetForDateAsync(now).ConfigureAwait(false);
        var weeklyHistory = await _watchHistoryCache.GetWatchHistoryForWeekAsync(year, week).ConfigureAwait(false);
        // Only the current week takes the new target, and a missing per-day value becomes 0. Past
        // weeks change only through RebuildHistoryAsync.
        for (int i = 0; i < 7; i++)
        {
            weeklyHistory.EpisodeTarget[i] = (decimal)(targetForDate.EpisodesPerDay[i].Value ?? 0);
            weeklyHistory.DurationTarget[i] = (decimal)(targetForDate.DurationPerDay[i].Value ?? 0);
        }

        await _watchHistoryCache.SaveReadmodelAsync(weeklyHistory).ConfigureAwait(false);
    }
}
