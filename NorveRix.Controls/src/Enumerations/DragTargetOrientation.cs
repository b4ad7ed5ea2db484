namespace NorveRix.Controls.Enumerations;

/// <summary>
/// Enables the Drag n Drop Controls to act on differing orientations
/// </summary>
public enum DragTargetOrientation
{
    /// <summary>
    /// Will retrieve the whole parent size as target size
    /// </summary>
    Automatic,
    /// <summary>
    /// Will retrieve the horizontal line as target size
    /// </summary>
    Horizontal,
    /// <summary>
    /// Will retrieve the vertical line as target size
    /// </summary>
    Vertical,
    /// <summary>
    /// Will retrieve the table side as target size
    /// </summary>
    Table
}
