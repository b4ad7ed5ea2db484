namespace NorveRix.Models.Enumerations;

/// <summary>
///     Strings that stand for a missing or not yet known value.
/// </summary>
public static class StaticStrings
{
    /// <summary>
    ///     The season of anime whose season is not announced yet.
    /// </summary>
    public const string ToBeAnnounced = "TBA";

    public const string Unknown = "Unknown";
}
