namespace NorveRix.Models.DragAndDrop;

/// <summary>
///     An item that can be dragged by its type and integer id.
/// </summary>
public interface IIntegerDragItem
{
    /// <summary>
    ///     The name of the item's <see cref="Enumerations.DataTypes" /> entry, which the drop targets compare.
    /// </summary>
    string EntryType { get; }

    int Identifier { get; }
}
