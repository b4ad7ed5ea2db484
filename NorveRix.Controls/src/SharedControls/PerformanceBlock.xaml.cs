/*
 * A WinUI user control exposing header and detail strings, both reset to empty right after its
 * XAML layout loads.
 */
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.SharedControls;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public sealed partial class PerformanceBlock : UserControl
{
    public string DetailText { get; set; }
    public string HeaderText { get; set; }

    public PerformanceBlock()
    {
        InitializeComponent();

        // Both texts start empty rather than null.
        DetailText = string.Empty;
        HeaderText = string.Empty;
    }
}
