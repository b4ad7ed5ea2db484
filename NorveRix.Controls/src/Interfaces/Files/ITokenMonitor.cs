using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Interfaces.Files;

/// <summary>
/// The type the resource token monitor pane is registered and resolved under
/// </summary>
public interface ITokenMonitor : IDisplayComponent;
