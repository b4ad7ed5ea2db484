/*
 * A WinUI control that is registered in the container as IBlacklistManager and shown as a display
 * component under "File Management". It hands its identifier, title and context to the base class,
 * sets up the base with the blacklist grid, and keeps that grid's width tied to its own.
 */
using NorveRix.Controls.Interfaces.Files;
using NorveRix.Controls.Shared;
using NorveRix.Controls.Shared.UiBases;
using Microsoft.UI.Xaml;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.ControlsFiles.Blacklist;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IBlacklistManager))]
[DisplayComponent(InnerTitle, ContentIdentifier, "File Management", 100, 100, typeof(IBlacklistManager))]
public sealed partial class BlacklistManager : FullShapingDisplayComponentBase, IBlacklistManager
{
    private const string InnerTitle = "Blacklist Manager";
    /// <summary>
    /// Used both by the DisplayComponent attribute and the base constructor, so both refer to the
    /// same identifier.
    /// </summary>
    private const string ContentIdentifier = "d7098f5b-f472-4888-a9ab-5f51bf76b1b8";

    public BlacklistManager(BlacklistManagerContext blacklistManagerContext) : base(ContentIdentifier, InnerTitle, blacklistManagerContext)
    {
        InitializeComponent();
        Context = blacklistManagerContext;
    }

    public BlacklistManagerContext Context { get; }

    public override async ValueTask DisposeAsync()
    {
        // The context is disposed before the base class disposes itself.
        await Context.DisposeAsync().ConfigureAwait(true);

        await base.DisposeAsync().ConfigureAwait(true);
    }

    public override async Task InitAsync()
    {
        // The XAML-defined grid is passed to the base initialisation.
        await InitAsync(BlacklistGrid).ConfigureAwait(true);
    }

    private void BlacklistManager_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Keeps the grid 20 units narrower than the control; a new width of 500 gives a grid width
        // of 480.
        BlacklistGrid.Width = e.NewSize.Width - 20;
    }
}
