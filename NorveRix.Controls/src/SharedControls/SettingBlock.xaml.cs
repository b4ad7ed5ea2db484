using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.SharedControls;

[ExcludeFromCodeCoverage]
public sealed partial class SettingBlock
{
    public SettingBlock()
    {
        // InitializeComponent runs before the property defaults are assigned.
        InitializeComponent();
        HeadingText = string.Empty;
        DetailText = new TextBlock();
        SettingControls = new();
    }

    public UIElement DetailText { get; set; }

    public string HeadingText { get; set; }

    public Grid SettingControls { get; set; }

    /// <summary>
    ///     The following method guarantees the width of the grid within stack panel does not exceed the current width of
    ///     the panel.
    /// </summary>
    private void FrameworkElement_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // A StackPanel measures children with unbounded width, so the controls grid would not
        // stretch on its own; copying the outer grid's new width keeps it exactly as wide as the
        // block.
        SettingControls.Width = e.NewSize.Width;
    }
}
