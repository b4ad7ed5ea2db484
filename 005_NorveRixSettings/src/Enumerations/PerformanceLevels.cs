namespace NorveRix.Settings.Enumerations;

/// <summary>
///     Defines the level of data provider performance.
/// </summary>
public enum PerformanceLevels
{
    /// <summary>
    /// Declaration order sets the underlying values: Low = 0, Medium = 1, High = 2.
    /// </summary>
    Low,
    Medium,
    High
}
