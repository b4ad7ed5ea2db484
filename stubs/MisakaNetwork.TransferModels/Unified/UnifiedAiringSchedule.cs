// Stand-in for MisakaNetwork.TransferModels' UnifiedAiringSchedule (not served here).
namespace MisakaNetwork.TransferModels.Unified;

/// <summary>
///     When an episode of an anime airs.
/// </summary>
public class UnifiedAiringSchedule
{
    public int EpisodeNumber { get; set; }

    public DateTime TimeStamp { get; set; }
}
