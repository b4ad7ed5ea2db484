using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using NorveRix.Controls.Interfaces.WatchSessions;
using NorveRix.Controls.Shared.UiBases;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.ControlsWatchData.WatchSessions;

/// <summary>
/// This is the control for displaying watch sessions of a user.
/// </summary>
[WinRT.GeneratedBindableCustomProperty]
[DisplayComponent("Watch Session Details", "6452f740-0a40-4f46-913d-502f92df7a40",
                "Watch Data",
                canvasLeft: 100,
                canvasTop: 100,
                contentKeyType: typeof(IWatchSessions))]
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IWatchSessions))]
public sealed partial class WatchSessions : DisposableDisplayComponentBase, IWatchSessions, IDisplayComponent
{
    /// <summary>
    /// Kept equal to the title in the DisplayComponent attribute so the title passed to the base
    /// matches the one the component is registered under.
    /// </summary>
    private const string InnerTitle = "Watch Session Details";
    /// <summary>
    /// Must stay identical to the GUID in the DisplayComponent attribute; the base receives this
    /// value, and a mismatch would tie the control to a different content key.
    /// </summary>
    private const string ContentIdentifier = "6452f740-0a40-4f46-913d-502f92df7a40";

    /// <summary>
    /// This is the constructor of the <see cref="WatchSessions"/> class.
    /// </summary>
    /// <param name="watchSessionContext">The context of the view.</param>
    public WatchSessions(WatchSessionContext watchSessionContext) : base(ContentIdentifier, InnerTitle, watchSessionContext)
    {
        // The XAML binds the grid to Context through x:Bind, so Context must be set before the
        // bindings first read it.
        this.InitializeComponent();
        this.Context = watchSessionContext;
    }

    /// <summary>
    /// Gets the context of the watch session view.
    /// </summary>
    [JsonIgnore]
    public WatchSessionContext Context { get; }

    /// <summary>
    /// Height and Width are explicit interface members that forward to the framework element's own
    /// size, so the interface and the layout always agree; JsonIgnore keeps them out of serialized
    /// state.
    /// </summary>
    [JsonIgnore]
    double IDisplayComponent.Height
    {
        get => base.Height;
        set => base.Height = value;
    }

    [JsonIgnore]
    double IDisplayComponent.Width
    {
        get => base.Width;
        set => base.Width = value;
    }
}
