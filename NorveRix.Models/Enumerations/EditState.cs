namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where an entry being edited stands against its stored version. The mapping pane's context names the same
///     four states Save (stored, unchanged), Edit (changed), New (added) and Delete (missing).
/// </summary>
public enum EditState
{
    NoChange,
    Added,
    Changed,
    Missing,
    Save = NoChange,
    New = Added,
    Edit = Changed,
    Delete = Missing
}
