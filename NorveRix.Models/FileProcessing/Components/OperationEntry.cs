using NorveRix.Models.Enumerations;

namespace NorveRix.Models.FileProcessing.Components;

/// <summary>
///     One entry in a ticket's log: what a step reported.
/// </summary>
public sealed class OperationEntry
{
    public OperationEntry(OperationState executionState, FileProcessingStep step, string message)
    {
        ExecutionState = executionState;
        Step = step;
        Message = message;
    }

    public OperationState ExecutionState { get; }

    public string Message { get; }

    public FileProcessingStep Step { get; }
}
