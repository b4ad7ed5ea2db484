using System.Text.Json.Serialization;

namespace NorveRix.Settings.JsonConfiguration;

/// <summary>
/// Represents the configuration for application settings, including logging, database connections, and data paths.
/// </summary>
public sealed class Configuration
{
    /// <summary>
    /// Default constructor
    /// Ensures members are initialized with default values
    /// </summary>
    public Configuration()
    {
        // System.Text.Json calls this constructor and then overwrites only the properties found in
        // the file. Any key missing from the file therefore keeps these defaults, with DataPath as
        // the literal "None" and every other string as empty.
        DataPath = "None";
        XeDatabaseConnectionString = string.Empty;
        LogFilePath = string.Empty;
        LogLevel = string.Empty;
        SeqHost = string.Empty;
    }

    /// <summary>
    /// Gets or sets the path where application data is stored.
    /// </summary>
    [JsonInclude]
    public string DataPath { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether logging to a file is enabled.
    /// </summary>
    [JsonInclude]
    public bool LogFileEnabled { get; set; }

    /// <summary>
    /// Gets or sets the path where the log file is saved.
    /// </summary>
    [JsonInclude]
    public string LogFilePath { get; set; }

    /// <summary>
    /// Gets or sets the logging level for controlling log verbosity.
    /// </summary>
    [JsonInclude]
    public string LogLevel { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether Seq logging is enabled.
    /// </summary>
    [JsonInclude]
    public bool SeqEnabled { get; set; }

    /// <summary>
    /// Gets or sets the host address for Seq logging.
    /// </summary>
    [JsonInclude]
    public string SeqHost { get; set; }

    /// <summary>
    /// Gets or sets the connection string for the XE database.
    /// </summary>
    [JsonInclude]
    public string XeDatabaseConnectionString { get; set; }
}

/// <summary>
/// JSON serialization context for the <see cref="Configuration" /> class.
/// </summary>
[JsonSerializable(typeof(Configuration))]
public partial class ConfigurationJsonContext : JsonSerializerContext;
