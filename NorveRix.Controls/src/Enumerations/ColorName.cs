namespace NorveRix.Controls.Enumerations;

/// <summary>
/// A list of colors that can be used from within code.
/// </summary>
public enum ColorName
{
    /// <summary>
    /// The color for the content type Active.
    /// </summary>
    Active,
    /// <summary>
    /// The color for the content type Completed.
    /// </summary>
    Completed,
    /// <summary>
    /// The color for the content type Pause.
    /// </summary>
    Pause,
    /// <summary>
    /// The color for the content type Dropped.
    /// </summary>
    Dropped,
    /// <summary>
    /// The color for the content type Default.
    /// </summary>
    Default,
    /// <summary>
    /// The color for the content type Planned.
    /// </summary>
    Planned,
    /// <summary>
    /// The color for the default text.
    /// </summary>
    DefaultText,
    /// <summary>
    /// The color for any UI Borders
    /// </summary>
    Border,
    /// <summary>
    /// The highlight color, for suggestions and text being parsed
    /// </summary>
    Highlight,
    /// <summary>
    /// Totally transparent color
    /// </summary>
    Transparent,
    /// <summary>
    /// The color for the watch history tooltip.
    /// </summary>
    WatchHistoryTooltip,
    /// <summary>
    /// Color for posters when not highlighted
    /// </summary>
    PosterNonHighlighted,
    /// <summary>
    /// Color for posters when highlighted
    /// </summary>
    PosterHighlighted,
    /// <summary>
    /// The background color of the splash screen.
    /// </summary>
    SplashScreen,
    /// <summary>
    /// The text color of the splash screen.
    /// </summary>
    SplashScreenText,
    /// <summary>
    /// The color used as a divider between source link types and source links.
    /// </summary>
    SourceLinkDivider,
    /// <summary>
    /// The background color for tooltips with custom tooltip content.
    /// </summary>
    TooltipBackground,
    /// <summary>
    /// The text color used within tooltips.
    /// </summary>
    TooltipText,

    /// <summary>
    /// Generic color for the dependency box on the page
    /// to scope the different sections
    /// </summary>
    DependencyBox,

    /// <summary>
    /// The color of the Relationship Graph elements
    /// </summary>
    RelationshipGraph,

    /// <summary>
    /// The color of the Relationship Graph Text elements
    /// </summary>
    RelationshipGraphText

}
