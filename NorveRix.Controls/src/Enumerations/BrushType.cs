namespace NorveRix.Controls.Enumerations
{
    /// <summary>
    /// The types of brush's available to return
    /// </summary>
    public enum BrushType
    {
        /// <summary>
        /// Outer Border of a poster
        /// </summary>
        OuterBorder,
        /// <summary>
        /// Inner Border of a poster
        /// </summary>
        InnerBorder,
        /// <summary>
        /// Background of a control
        /// </summary>
        Background
    }
}
