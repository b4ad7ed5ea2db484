namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where an entry being edited stands against its stored version.
/// </summary>
public enum EditState
{
    NoChange,
    New,
    Added,
    Edit,
    Changed,
    Save,
    Delete,
    Missing
}
