namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// The type the blacklist manager pane is registered and resolved under
/// </summary>
public interface IBlacklistManager;
