namespace NorveRix.Models.Enumerations;

/// <summary>
///     Whether a processing token limits work on one drive or work in general.
/// </summary>
public enum TokenType
{
    Generic,
    Drive
}
