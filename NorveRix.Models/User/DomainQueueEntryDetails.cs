namespace NorveRix.Models.User;

/// <summary>
///     A queued anime as one provider knows it.
/// </summary>
public sealed class DomainQueueEntryDetails
{
    public long EpisodeDurationInSeconds { get; set; }

    public int Episodes { get; set; }

    public int EpisodesWatched { get; set; }

    public int ProviderId { get; set; }
}
