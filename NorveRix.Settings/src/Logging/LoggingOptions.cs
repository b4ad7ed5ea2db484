using NorveRix.Settings.JsonConfiguration;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Settings.Logging;

/// <summary>
/// Represents the options for logging settings, such as file and Seq logging configuration.
/// </summary>
[AutomaticContainerRegistration(typeof(LoggingOptions), ServiceReuse.Singleton)]
public sealed class LoggingOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LoggingOptions"/> class.
    /// </summary>
    public LoggingOptions()
    {
        // Empty strings rather than null until Configure runs.
        LogFilePath = string.Empty;
        LogLevel = string.Empty;
        SeqHost = string.Empty;
    }

    /// <summary>
    /// Gets a value indicating whether logging to a file is enabled.
    /// </summary>
    public bool LogFileEnabled { get; private set; }

    /// <summary>
    /// Gets the path where the log file is stored.
    /// </summary>
    public string LogFilePath { get; private set; }

    /// <summary>
    /// Gets the log level that defines the verbosity of logging.
    /// </summary>
    public string LogLevel { get; private set; }

    /// <summary>
    /// Gets a value indicating whether Seq logging is enabled.
    /// </summary>
    public bool SeqEnabled { get; private set; }

    /// <summary>
    /// Gets the host address for Seq logging.
    /// </summary>
    public string SeqHost { get; private set; }

    /// <summary>
    /// The private setters mean that outside this class, only this method can change these values.
    /// It copies them as-is, so empty or unrecognised strings from the file pass through unchecked.
    /// A null configuration throws NullReferenceException.
    /// </summary>
    public void Configure(Configuration configuration)
    {
        LogFileEnabled = configuration.LogFileEnabled;
        LogFilePath = configuration.LogFilePath;
        LogLevel = configuration.LogLevel;
        SeqEnabled = configuration.SeqEnabled;
        SeqHost = configuration.SeqHost;
    }
}
