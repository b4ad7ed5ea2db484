/*
 * Contract for the user's watch progress. It finds the next episode number and its file for an
 * anime, marks episodes as watched, rebuilds history and sessions, and raises events when watch
 * entries change.
 */
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.User.WatchHistory;

namespace NorveRix.Management.Interfaces.Managers;

public interface IWatchManager : IWatchMethodRelay
{
    /// <summary>
    /// Both events pass the affected watch entry.
    /// </summary>
    event EventHandler<UserWatchEntryModel> WatchEntryDeleted;
    event EventHandler<UserWatchEntryModel> WatchEntryUpdated;

    (bool success, int nextNumber, string message) FindNextEpisodeToWatch(AnimeDisplayModel anime);

    (bool success, int nextNumber, string message) FindNextEpisodeToWatch(AnimeDisplayModel anime,
        int episodeNumber);

    /// <summary>
    /// A null result means no file was found for that episode.
    /// </summary>
    Task<DomainUserFileModel?> GetNextEpisodeFileAsync(AnimeDisplayModel anime, int episodeNumber,
        string episodeType, bool isOnline);

    Task LoadWatchSessionForAnimeAsync(AnimeDisplayModel anime);

    Task MarkEpisodeAsWatchedAsync(int animeId, int episodeNumber);

    Task RebuildHistoryAsync();

    Task RebuildSessionsAsync();
}
