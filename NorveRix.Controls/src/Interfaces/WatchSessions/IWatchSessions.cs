namespace NorveRix.Controls.Interfaces.WatchSessions;

/// <summary>
/// The type the watch sessions pane is registered and resolved under
/// </summary>
public interface IWatchSessions;
