/*
 * Shows a grid inside a display component and keeps the grid's width tied to the control's size.
 * The constructor passes the TokenMonitorContext to the base class, along with a fixed identifier
 * and title. InitAsync gives TokenGrid to the base initialisation, and a size-changed handler
 * keeps the grid 20 units narrower than the control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.Files;
using NorveRix.Controls.Shared.UiBases;
using Microsoft.UI.Xaml;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.ControlsFiles.Tokens;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(ITokenMonitor))]
[DisplayComponent("Resource Token Monitor", "24387f95-f98b-4ca5-ab99-09fe11d18d90", "File Management", 100, 100,
    typeof(ITokenMonitor))]
public sealed partial class TokenMonitor : FullShapingDisplayComponentBase, ITokenMonitor
{
    private const string InnerTitle = "Resource Token Monitor";
    /// <summary>
    /// This is the same string as the identifier in the DisplayComponent attribute above.
    /// </summary>
    private const string ContentIdentifier = "24387f95-f98b-4ca5-ab99-09fe11d18d90";

    public TokenMonitor(TokenMonitorContext tokenMonitorContext) : base(ContentIdentifier, InnerTitle,
        tokenMonitorContext)
    {
        InitializeComponent();
        Context = tokenMonitorContext;
    }

    public TokenMonitorContext Context { get; }

    /// <summary>
    /// Explicit interface members forward to the base control's Height and Width, so callers using
    /// IDisplayComponent read and set the control's own size.
    /// </summary>
    double IDisplayComponent.Height
    {
        get => base.Height;
        set => base.Height = value;
    }

    double IDisplayComponent.Width
    {
        get => base.Width;
        set => base.Width = value;
    }

    public override async Task InitAsync()
    {
        await InitAsync(TokenGrid).ConfigureAwait(false);
    }

    private void ControlOnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The grid keeps a 20-unit margin; for example, a control 400 wide gives a grid 380 wide.
        TokenGrid.Width = e.NewSize.Width - 20;
    }
}
