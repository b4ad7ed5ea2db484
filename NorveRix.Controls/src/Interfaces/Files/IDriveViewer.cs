using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// The type the drive viewer pane is registered and resolved under
/// </summary>
public interface IDriveViewer : IDisplayComponent;
