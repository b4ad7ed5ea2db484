using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Interfaces.Mapping;

/// <summary>
/// The type the anime mapping pane is registered and resolved under
/// </summary>
public interface IAnimeMapping : IDisplayComponent;
