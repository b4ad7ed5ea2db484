using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VaraniumSharp.WinUI.Interfaces.SettingPane;
using Windows.System;

namespace NorveRix.Controls.WatchHistory;

/// <summary>
/// Page for setting up watching destination.
/// </summary>
[WinRT.GeneratedBindableCustomProperty]
[ExcludeFromCodeCoverage]
public sealed partial class WatchDetails : UserControl, ISettingControl
{
    /// <summary>
    /// Creates a new instance of the <see cref="WatchDetails"/> class.
    /// </summary>
    /// <param name="watchSettingContext">The watch settings context.</param>
    public WatchDetails(WatchSettingContext watchSettingContext)
    {
        // Assigned before InitializeComponent because the XAML x:Binds WatchTargetSettings.Context
        // and the header to this property; setting it first means the first binding pass never
        // sees null.
        this.WatchSettingContext = watchSettingContext;
        this.InitializeComponent();
    }

    /// <inheritdoc/>
    public int ControlIndex => 1;

    /// <inheritdoc/>
    public string ControlTitle => "Watch Details";

    /// <inheritdoc/>
    public int NavigationEntryIndex => 0;

    /// <inheritdoc/>
    public string NavigationEntryTitle => Models.Enumerations.ConfigurationCategories.General;

    /// <inheritdoc/>
    public Symbol NavigationGlyph => Symbol.Audio;

    /// <summary>
    /// Gets the watch settings context.
    /// </summary>
    public WatchSettingContext WatchSettingContext { get; }

    /// <inheritdoc/>
    public async ValueTask DisposeAsync()
        => await this.WatchSettingContext!.DisposeAsync().ConfigureAwait(true);
}
