using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Interfaces.Network;

/// <summary>
/// The type the network monitor pane is registered and resolved under
/// </summary>
public interface INetworkMonitor : IDisplayComponent;
