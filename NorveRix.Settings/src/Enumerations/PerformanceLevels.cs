namespace NorveRix.Settings.Enumerations;

/// <summary>
///     Represents different performance levels for application operations.
/// </summary>
public enum PerformanceLevels
{
    /// <summary>
    ///     Low performance level with limited resource utilization.
    /// </summary>
    Low,
    
    /// <summary>
    ///     Medium performance level offering balanced resource usage.
    /// </summary>
    Medium,
    
    /// <summary>
    ///     High performance level with increased resource allocation.
    /// </summary>
    High,
    
    /// <summary>
    ///     Extreme performance level for maximum resource utilization operations.
    /// </summary>
    Extreme,
}
