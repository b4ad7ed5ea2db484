namespace NorveRix.Settings.MediaPlayback;

/// <summary>
/// Represents the configuration settings for a media player driver.
/// </summary>
public sealed class MediaPlayerDriverSettings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MediaPlayerDriverSettings"/> class.
    /// </summary>
    public MediaPlayerDriverSettings()
    {
        // ConfigurationGuid stays Guid.Empty, so every new instance shares the same id until one
        // is assigned. Port starts at 0, and RemoteConnection and IsDefault start as false.
        ConfigurationName = "New Configuration";
        ExecutablePath = string.Empty;
        RemoteIp = string.Empty;
    }

    /// <summary>
    /// Gets or sets the unique GUID for the configuration.
    /// </summary>
    public Guid ConfigurationGuid { get; set; }

    /// <summary>
    /// Gets or sets the name of the configuration.
    /// </summary>
    public string ConfigurationName { get; set; }

    /// <summary>
    /// Gets or sets the GUID for the driver used in this configuration.
    /// </summary>
    public Guid? DriverId { get; set; }

    /// <summary>
    /// Gets or sets the file path to the media player executable.
    /// </summary>
    public string ExecutablePath { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this configuration is the default.
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    /// Gets or sets the port number used for remote connections.
    /// </summary>
    public int Port { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether a remote connection shall be used for the configuration.
    /// </summary>
    public bool RemoteConnection { get; set; }

    /// <summary>
    /// Gets or sets the IP address for remote connections.
    /// </summary>
    public string RemoteIp { get; set; }
}
