namespace NorveRix.Models.Anime;

/// <summary>
///     When one episode of an anime airs.
/// </summary>
public sealed class DomainAiringSchedule
{
    public int EpisodeNumber { get; set; }

    public DateTime TimeStamp { get; set; }
}
