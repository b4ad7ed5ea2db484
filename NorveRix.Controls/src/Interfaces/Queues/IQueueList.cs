namespace NorveRix.Controls.Interfaces.Queues;

/// <summary>
/// The type the queue list pane is registered and resolved under
/// </summary>
public interface IQueueList;
