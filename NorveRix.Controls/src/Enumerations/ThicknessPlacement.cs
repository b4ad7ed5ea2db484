namespace NorveRix.Controls.Enumerations;

/// <summary>
/// Where a highlight border is drawn relative to the content it surrounds.
/// </summary>
public enum ThicknessPlacement
{
    /// <summary>
    /// The border takes its room from the content.
    /// </summary>
    Inside,
    /// <summary>
    /// The border is drawn around the content, which keeps its size.
    /// </summary>
    Outside
}
