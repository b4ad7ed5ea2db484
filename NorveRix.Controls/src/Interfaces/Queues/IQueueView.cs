namespace NorveRix.Controls.Interfaces.Queues;

/// <summary>
/// The type the queue view pane is registered and resolved under
/// </summary>
public interface IQueueView;
