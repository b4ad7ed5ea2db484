/*
 * A WinUI user control whose layout comes from its XAML markup, exposing a Context value that
 * callers assign.
 */
namespace NorveRix.Controls.WatchHistory;

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public sealed partial class WatchTargetSettings : global::Microsoft.UI.Xaml.Controls.UserControl
{

    public WatchTargetSettings()
    {
        // Loads the XAML-defined layout; named elements are not usable until this returns.
        this.InitializeComponent();
    }

    public WatchSettingContext Context { get; set; }
}
