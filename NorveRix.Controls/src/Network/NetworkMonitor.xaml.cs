using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.Network;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Managers.MisakaNetwork;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Network;

/// <summary>
/// Displays the status of the network connection to the Misaka Network server.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(INetworkMonitor))]
[DisplayComponent("Network Monitor", ContentIdentifier, "Administration", 100d, 100d, typeof(INetworkMonitor))]
public sealed partial class NetworkMonitor : DisplayComponentBase, INetworkMonitor
{
    private const string InnerTitle = "Network Monitor";
    /// <summary>
    /// The same identifier is passed to the base constructor and to the DisplayComponent attribute,
    /// so both refer to one component; keep it fixed.
    /// </summary>
    private const string ContentIdentifier = "4b571bf3-de4d-4476-bdc3-dd6be15b3389";

    public NetworkMonitor(NetworkConnectionMonitor networkConnectionMonitor) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();
        // Context has no setter, so the XAML bindings always read this one monitor.
        Context = networkConnectionMonitor;
    }

    /// <summary>
    /// The network connection monitor providing connection status (injected dependency).
    /// </summary>
    public NetworkConnectionMonitor Context { get; }

    /// <summary>
    /// Gets or sets the height of the display component.
    /// </summary>
    double IDisplayComponent.Height
    {
        // Sizing through IDisplayComponent sets the element's own Height, so the shown control
        // resizes too.
        get => base.Height;
        set => base.Height = value;
    }

    /// <summary>
    /// Gets or sets the width of the display component.
    /// </summary>
    double IDisplayComponent.Width
    {
        get => base.Width;
        set => base.Width = value;
    }
}
