using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Interfaces.SourceLink;

/// <summary>
/// The type the source link pane is registered and resolved under
/// </summary>
public interface ISourceLink : IDisplayComponent;
