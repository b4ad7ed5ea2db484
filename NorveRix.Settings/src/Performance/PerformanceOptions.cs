using System.Text.Json.Serialization;
using NorveRix.Settings.Enumerations;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Settings.Performance;

/// <summary>
/// Represents the performance settings for the application, including the performance level and image loading algorithm options.
/// </summary>
[AutomaticContainerRegistration(typeof(PerformanceOptions), ServiceReuse.Singleton)]
public sealed class PerformanceOptions
{
    private PerformanceLevels _performanceLevels;
    private bool _useEfficientImport;

    /// <summary>
    /// Initializes the performance options with default values.
    /// </summary>
    public PerformanceOptions()
    {
        // The events are still unsubscribed here, so these assignments raise nothing. Without this
        // line the level would default to Low, the first enum member.
        PerformanceLevel = PerformanceLevels.Medium; // Set default performance level.
        UseEfficientImport = false; // Default to inefficient algorithm.
    }

    /// <summary>
    /// Gets the name of the setting, used in serialization or display purposes.
    /// </summary>
    [JsonIgnore]
    public static string SettingName => "Performance Level";

    /// <summary>
    /// Raised when the <see cref="UseEfficientImport"/> property value changes.
    /// </summary>
    public event EventHandler? EfficientImportChanged;

    /// <summary>
    /// Raised when the <see cref="PerformanceLevel"/> property value changes.
    /// </summary>
    public event EventHandler? PerformanceLevelChanged;

    /// <summary>
    /// Gets or sets the current performance level for the application.
    /// When the value changes, the <see cref="PerformanceLevelChanged"/> event is triggered.
    /// </summary>
    public PerformanceLevels PerformanceLevel
    {
        get => _performanceLevels;
        set
        {
            // The field is updated before the event fires, so handlers read the new value. The
            // event fires on every assignment, even when the value is unchanged.
            _performanceLevels = value;
            PerformanceLevelChanged?.Invoke(this, EventArgs.Empty); // Notify subscribers of the change.
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to use the more efficient image import algorithm.
    /// When the value changes, the <see cref="EfficientImportChanged"/> event is triggered.
    /// </summary>
    public bool UseEfficientImport
    {
        get => _useEfficientImport;
        set
        {
            // Same order as PerformanceLevel: the field is set first, and the event fires even if
            // the value did not change.
            _useEfficientImport = value;
            EfficientImportChanged?.Invoke(this, EventArgs.Empty); // Notify subscribers of the change.
        }
    }
}
