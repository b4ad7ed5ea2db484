using System.Collections.ObjectModel;
using NorveRix.Models.Enumerations;

namespace NorveRix.Models.FileProcessing.Components;

/// <summary>
///     What the steps of the import flow reported for one ticket, in the order they reported it.
/// </summary>
public sealed class TicketLog
{
    private readonly Lock _entryLock = new();

    public ObservableCollection<OperationEntry> Entries { get; } = [];

    public void AddEntry(OperationState executionState, FileProcessingStep step, string message)
    {
        lock (_entryLock)
        {
            Entries.Add(new OperationEntry(executionState, step, message));
        }
    }
}
