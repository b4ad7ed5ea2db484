using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User;

/// <summary>
///     A named watch queue with its totals.
/// </summary>
public sealed class DomainQueueModel : IProviderEntity
{
    public int Id { get; set; }

    public int ItemsInQueue { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider => DataProviders.User;

    public long TotalDurationInSeconds { get; set; }

    public int TotalEpisodes { get; set; }

    public long WatchDurationInSeconds { get; set; }

    public int WatchedEpisodes { get; set; }
}
