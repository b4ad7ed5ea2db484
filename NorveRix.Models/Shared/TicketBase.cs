using System.ComponentModel;
using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Shared;

/// <summary>
///     A unit of work that waits in a ticket queue, is run once and reports whether it succeeded.
/// </summary>
public abstract class TicketBase : INotifyPropertyChanged
{
    private readonly TaskCompletionSource<bool> _processingCompletion =
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    protected TicketBase(DataTypes dataType, DataProviders provider, string itemDescription)
    {
        DataType = dataType;
        Provider = provider;
        ItemDescription = itemDescription;
    }

    /// <summary>
    ///     When the work started.
    /// </summary>
    public DateTime? ActionTime { get; private set; }

    public DateTime? CompletionTime { get; private set; }

    public DateTime CreationTime { get; } = DateTime.Now;

    public DataTypes DataType { get; }

    public string? ErrorDetails { get; private set; }

    public string ItemDescription { get; }

    public DataProviders Provider { get; }

    /// <summary>
    ///     Given by the queue the ticket is added to.
    /// </summary>
    public string TicketId { get; set; } = string.Empty;

    public TicketState TicketStatus { get; private set; } = TicketState.Created;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Runs the work and completes the processing task with its result.
    /// </summary>
    public async Task ExecuteAsync()
    {
        ActionTime = DateTime.Now;
        TicketStatus = TicketState.Processing;
        var result = await ProcessAsync().ConfigureAwait(false);
        CompletionTime = DateTime.Now;
        TicketStatus = result ? TicketState.Completed : TicketState.Failed;
        _processingCompletion.TrySetResult(result);
    }

    /// <summary>
    ///     Marks the ticket as failed with the reason and completes its processing task with false.
    /// </summary>
    public void FailTicket(string errorDetails)
    {
        ErrorDetails = errorDetails;
        CompletionTime = DateTime.Now;
        TicketStatus = TicketState.Failed;
        _processingCompletion.TrySetResult(false);
    }

    /// <summary>
    ///     Completes once the ticket has run or failed, with whether it succeeded.
    /// </summary>
    public Task<bool> GetProcessingTask()
    {
        return _processingCompletion.Task;
    }

    protected abstract Task<bool> ProcessAsync();
}
