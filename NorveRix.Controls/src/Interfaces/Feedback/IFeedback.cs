namespace NorveRix.Controls.Interfaces.Feedback;

/// <summary>
/// The type the feedback pane is registered and resolved under
/// </summary>
public interface IFeedback;
