using System.ComponentModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User;

/// <summary>
///     A named watch queue with its totals.
/// </summary>
public sealed class DomainQueueModel : IProviderEntity, INotifyPropertyChanged
{
    public int Id { get; set; }

    public int ItemsInQueue { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider => DataProviders.User;

    /// <summary>
    ///     The queued anime in queue order.
    /// </summary>
    public List<DomainQueueEntry> QueueEntries { get; set; } = [];

    /// <summary>
    ///     Completed once every episode is watched, Watching once some are, planned while none are; Unknown for a queue
    ///     without episodes.
    /// </summary>
    public WatchStatus QueueWatchStatus => TotalEpisodes == 0
        ? WatchStatus.Unknown
        : WatchedEpisodes >= TotalEpisodes
            ? WatchStatus.Completed
            : WatchedEpisodes > 0
                ? WatchStatus.Watching
                : WatchStatus.Plan_Watching;

    public long RemainingDurationInSeconds => TotalDurationInSeconds - WatchDurationInSeconds;

    public long TotalDurationInSeconds { get; set; }

    public int TotalEpisodes { get; set; }

    public int UnwatchedEpisodes => TotalEpisodes - WatchedEpisodes;

    public long WatchDurationInSeconds { get; set; }

    public int WatchedEpisodes { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Works the totals out again from the entries, with the provider's episode counts and durations.
    /// </summary>
    public void CalculateQueueStats(DataProviders provider)
    {
        var details = QueueEntries.Where(x => x.ProviderContainer.ContainsKey(provider))
            .Select(x => x.ProviderContainer[provider]).ToList();
        ItemsInQueue = QueueEntries.Count;
        TotalEpisodes = details.Sum(x => x.Episodes);
        WatchedEpisodes = details.Sum(x => x.EpisodesWatched);
        TotalDurationInSeconds = details.Sum(x => x.Episodes * x.EpisodeDurationInSeconds);
        WatchDurationInSeconds = details.Sum(x => x.EpisodesWatched * x.EpisodeDurationInSeconds);
    }

    /// <summary>
    ///     The provider's ids of the queued anime, in queue order; entries the provider does not know are left out.
    /// </summary>
    public List<int> GetAnimeIdsInQueue(DataProviders provider)
    {
        return QueueEntries.Where(x => x.ProviderContainer.ContainsKey(provider))
            .Select(x => x.ProviderContainer[provider].ProviderId).ToList();
    }
}
