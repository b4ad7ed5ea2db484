using NorveRix.Models.Enumerations;

namespace NorveRix.Models.FocusEngine;

/// <summary>
///     An entry that was given the focus, by whom and when.
/// </summary>
public sealed class FocusEntry
{
    public string FocusRequester { get; init; } = string.Empty;

    public DateTime FocusTime { get; init; }

    public DataTypes FocusType { get; init; }

    public int Id { get; init; }
}
