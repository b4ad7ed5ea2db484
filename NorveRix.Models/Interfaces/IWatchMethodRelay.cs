using NorveRix.Models.Enumerations;
using NorveRix.Models.User;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     What the context menus of anime and watch entries do with watch data.
/// </summary>
public interface IWatchMethodRelay
{
    Task ChangeAnimeWatchStatusAsync(int animeId, UserData userData, WatchStatus newStatus);

    Task ChangeEntryDateAndTimeAsync(int historyId);

    Task DeleteWatchEntryAsync(int historyId);

    Task MarkAnimeAsRewatchingAsync(int animeId);

    Task MarkNextEpisodeAsWatchedAsync(int animeId);

    Task<bool> PushEntryToAnidbAsync(int historyId);

    Task SaveUserDataAsync(UserData userData);
}
