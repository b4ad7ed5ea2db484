namespace NorveRix.Models.Enumerations;

/// <summary>
///     The icons a feedback entry can show.
/// </summary>
public enum FeedbackIcons
{
    Anidb
}
