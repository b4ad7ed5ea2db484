namespace NorveRix.Models.Enumerations;

/// <summary>
///     The titles of the navigation entries the setting panes are grouped under.
/// </summary>
public static class ConfigurationCategories
{
    public const string Authentication = "Authentication";
    public const string General = "General";
    public const string Indexing = "Indexing";
    public const string JsonConfiguration = "JSON Configuration";
    public const string Performance = "Performance";
    public const string Statistics = "Statistics";
    public const string Storage = "Storage";
}
