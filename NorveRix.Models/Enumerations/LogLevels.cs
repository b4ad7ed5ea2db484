namespace NorveRix.Models.Enumerations;

/// <summary>
///     The log levels the configuration can name, lowest first, as the logger set-up reads them.
/// </summary>
public static class LogLevels
{
    public static List<string> AllLevels { get; } = ["Trace", "Debug", "Information", "Warning", "Error", "Critical"];
}
