using VaraniumSharp.Interfaces.Caching;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User;

/// <summary>
///     The user's own data for one anime of one provider: watch status, progress and score.
/// </summary>
public sealed class UserData : IProviderEntity, ICacheEntry
{
    public UserData()
    {
    }

    public UserData(int providerId, DataProviders provider)
    {
        ProviderId = providerId;
        Provider = provider;
    }

    public WatchStatus CurrentWatchStatus { get; set; }

    public int EpisodesInCollection { get; set; }

    public int EpisodesWatched { get; set; }

    public int? ExpectedEpisodes { get; set; }

    public FileState FileState { get; set; }

    public DateTime? FinishedWatching { get; set; }

    public int Id { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider { get; set; }

    public int ProviderId { get; set; }

    public DateTime? StartedWatching { get; set; }

    public int TimesWatched { get; set; }

    public double UserScore { get; set; }
}
