/*
 * Holds a focused entry looked up by data type, which may be null. Focus is set asynchronously
 * with an id, a data type and a requester string, and an event reports the change.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;

namespace NorveRix.Management.Interfaces.Managers;

public interface IFocusManager
{
    event EventHandler<FocusEntry>? FocusItemChanged;
    FocusEntry? GetCurrentlyFocusedEntry(DataTypes dataType);
    Task SetFocusAsync(int focusId, DataTypes dataType, string focusRequester);
}
