namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// The type the user files pane is registered and resolved under
/// </summary>
public interface IUserFiles;
