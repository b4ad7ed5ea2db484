using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User.WatchHistory;

/// <summary>
///     A watch target that holds from its start date to its end date.
/// </summary>
public sealed class UserWatchTargetModel : IDatabaseEntity
{
    /// <summary>
    ///     A target without an end holds until DateTime.MaxValue.
    /// </summary>
    public DateTime EndDate { get; set; } = DateTime.MaxValue;

    public int Id { get; set; }

    public DateTime StartDate { get; set; }
}
