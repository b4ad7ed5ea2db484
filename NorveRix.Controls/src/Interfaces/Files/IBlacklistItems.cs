namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// The type the blacklisted files pane is registered and resolved under
/// </summary>
public interface IBlacklistItems;
