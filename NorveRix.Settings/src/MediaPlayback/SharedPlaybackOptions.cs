using System.Text.Json.Serialization;

namespace NorveRix.Settings.MediaPlayback;

/// <summary>
/// Represents the options for driver playback, including available driver configurations and the default driver ID.
/// </summary>
public sealed class SharedPlaybackOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SharedPlaybackOptions"/> class.
    /// </summary>
    public SharedPlaybackOptions()
    {
        // The list starts empty, never null, so a new instance can be enumerated or appended to
        // directly. Nothing in this class ties DefaultSettingId to an entry in this list or to its
        // IsDefault flags.
        AvailableSettings = new List<MediaPlayerDriverSettings>();
    }

    /// <summary>
    /// Gets or sets the list of available driver configuration settings.
    /// </summary>
    public List<MediaPlayerDriverSettings> AvailableSettings { get; set; }

    /// <summary>
    /// Gets the name of the setting used for JSON serialization (excluded from serialization by <see cref="JsonIgnoreAttribute"/>).
    /// </summary>
    [JsonIgnore]
    public static string SettingName => "Shared Media Playback";

    /// <summary>
    /// Gets or sets the ID of the default driver configuration to use. Null if no driver is set as default.
    /// </summary>
    public Guid? DefaultSettingId { get; set; }

    /// <summary>
    /// Gets or sets the threshold (in time or percentage) determining when an episode is considered watched.
    /// </summary>
    public int WatchThreshold { get; set; }
}
