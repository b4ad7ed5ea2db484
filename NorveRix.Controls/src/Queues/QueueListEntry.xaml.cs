/*
 * Highlights one queue entry while the pointer is over it: entering and leaving both call one
 * routine, which sets the border's thickness and scale from the dependency properties or resets
 * them to zero and one. The placement property decides whether the border takes space inside the
 * entry or is pushed outward by a negative margin.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Enumerations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace NorveRix.Controls.Queues;

/// <summary>
/// One queue in the queue list, shown with the queue template. While the pointer is over it, it is
/// highlighted with a border and zoomed.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class QueueListEntry : UserControl
{
    /// <summary>
    /// The default is 0, so no border shows until a thickness is set.
    /// </summary>
    public static readonly DependencyProperty LightSelectThicknessProperty = DependencyProperty.Register(
        nameof(LightSelectThickness), typeof(double), typeof(QueueListEntry), new PropertyMetadata(0d));

    /// <summary>
    /// The default is Inside, so the border takes room within the entry unless Outside is chosen.
    /// </summary>
    public static readonly DependencyProperty LightSelectThicknessUnitProperty = DependencyProperty.Register(
        nameof(LightSelectThicknessUnit), typeof(ThicknessPlacement), typeof(QueueListEntry),
        new PropertyMetadata(ThicknessPlacement.Inside));

    public static readonly DependencyProperty LightSelectZoomScaleProperty = DependencyProperty.Register(
        nameof(LightSelectZoomScale), typeof(double), typeof(QueueListEntry), new PropertyMetadata(1d));

    public QueueListEntry()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The width of the highlight border.
    /// </summary>
    public double LightSelectThickness
    {
        get => (double)GetValue(LightSelectThicknessProperty);
        set => SetValue(LightSelectThicknessProperty, value);
    }

    public ThicknessPlacement LightSelectThicknessUnit
    {
        get => (ThicknessPlacement)GetValue(LightSelectThicknessUnitProperty);
        set => SetValue(LightSelectThicknessUnitProperty, value);
    }

    /// <summary>
    /// The scale of the highlighted entry; 1 keeps its size.
    /// </summary>
    public double LightSelectZoomScale
    {
        get => (double)GetValue(LightSelectZoomScaleProperty);
        set => SetValue(LightSelectZoomScaleProperty, value);
    }

    private void QueueListEntry_OnPointerEntered(object sender, PointerRoutedEventArgs e) => ShowLightSelect(true);

    private void QueueListEntry_OnPointerExited(object sender, PointerRoutedEventArgs e) => ShowLightSelect(false);

    private void ShowLightSelect(bool show)
    {
        var thickness = show ? LightSelectThickness : 0;
        // Leaving always restores scale 1, whatever the zoom setting.
        var scale = show ? LightSelectZoomScale : 1;
        SelectBorder.BorderThickness = new Thickness(thickness);
        // For Outside, a margin of minus the thickness moves the border out by its own width:
        // thickness 2 gives margin -2 on every side. On exit the thickness is 0, so the margin
        // returns to 0 too.
        SelectBorder.Margin = new Thickness(LightSelectThicknessUnit == ThicknessPlacement.Outside ? -thickness : 0);
        SelectBorder.RenderTransform = new ScaleTransform { ScaleX = scale, ScaleY = scale };
    }
}
