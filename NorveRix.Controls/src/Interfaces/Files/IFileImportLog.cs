namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// The type the file import log pane is registered and resolved under
/// </summary>
public interface IFileImportLog;
