using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Models;
using NorveRix.Models.ExtensionMethods;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.SortModule;
using PropertyChanged;

namespace NorveRix.Controls.SharedControls;

[ExcludeFromCodeCoverage]
[PropertyChanged.AddINotifyPropertyChangedInterface]
public sealed partial class SortContainer : UserControl, INotifyPropertyChanged
{
    public SortContainer()
    {
        InitializeComponent();
        ListContent = new Grid();
        // Starts collapsed, matching the "Show" button text set below.
        SortRowHeight = new GridLength(0);
        TopRowContent = new Grid();
        TopRowBackContent = new Grid();
        ShapingButtonText = "Show Shaping Controls";
        // Widths below this switch to the vertical top row.
        MinTopWidth = 750;
    }

    public event EventHandler TopRowHeightChanged;
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Property containing all the dimensions the SortPane is to be sorting, must be Set before SortablePaneController will work.
    /// </summary>
    public FilterablePropertyModule? FilterablePropertyModule { get; set; }

    /// <summary>
    /// Property containing all the dimensions the GroupPane is to be groupting, must be set before SortablePaneController will work.
    /// </summary>
    public GroupingPropertyModule? GroupingPropertyModule { get; set; }

    /// <summary>
    /// A duplicate of the main content of the primary element using this container
    /// This exists in order to move the content a Grid containing the primary content of 
    /// the element using this container
    /// This is used to prevent renderering issues when that element gets a new itemssource
    /// </summary>
    public Grid ListContent { get; set; }

    /// <summary>
    /// The minimum width of the top, data shaping row
    /// </summary>
    public int MinTopWidth { get; set; }


    public string? ShapingButtonText { get; private set; }

    /// <summary>
    /// Property containing all the dimensions the SortPane is to be sorting, must be Set before SortablePaneController will work.
    /// </summary>
    public SortablePropertyModule? SortablePropertyModule { get; set; }

    /// <summary>
    /// The height of the sortrow
    /// </summary>
    public GridLength SortRowHeight { get; private set; }

    /// <summary>
    /// The height that should be shortend when the top row is squeezed, as well
    /// as the count that should be appended to the maximum width of the control
    /// </summary>
    public double TopContentHeight => ButtonRow.ActualHeight + SortRowHeight.Value;

    /// <summary>
    /// Rows that appear behind the main part of top row
    /// HEADS UP: these rows will still consume clicks. The
    /// children of this container aren't part of the visual tree.
    /// </summary>
    public Grid TopRowBackContent { get; set; }

    /// <summary>
    /// Rows that will appear above the main part of the top row
    /// </summary>
    public Grid TopRowContent { get; set; }

    /// <summary>
    /// Content that will appear in the middle of the top row
    /// </summary>
    public Grid TopRowMiddleContent { get; set;  }

    /// <summary>
    /// Content that will appear at the top of a vertical view of the Top Row
    /// </summary>
    public Grid TopRowVerticalContent { get; set; }

    private void ChangeStackPanelSize(double width)
    {
        if (width > 1600)
        {
            MainPanel.Orientation = Orientation.Horizontal;
            ScrollContainer.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            ScrollContainer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            // Wide layout puts the panes side by side: sort and group share the width left after
            // reserving 350, and filter stays at 300. For example, 1900 gives (1900 - 350) / 3 ≈
            // 516.7 each.
            var paneWidth = (width - 350) / 3;
            SortPane.Width = paneWidth;
            GroupPane.Width = paneWidth;
            FilterPane.Width = 300;
            FilterPane.HorizontalAlignment = HorizontalAlignment.Left;
        }
        else
        {
            MainPanel.Orientation = Orientation.Vertical;
            ScrollContainer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            ScrollContainer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            // Stacked layout leaves a 10 pixel margin and caps filter at 300. For example, 500
            // gives 490, 490 and 300, while 250 gives 240 for all three, centred because it is
            // below 620.
            var paneWidth = width - 10;
            SortPane.Width = paneWidth;
            GroupPane.Width = paneWidth;
            FilterPane.Width = paneWidth > 300 ? 300 : paneWidth;
            FilterPane.HorizontalAlignment = width < 620 ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }
    }

    [SuppressMessage("ReSharper", "RedundantCheckBeforeAssignment")]
    private void MainGridOnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The narrow layout is used only when TopRowVerticalContent has been set. Without it, the
        // horizontal row stays visible at any width.
        if (e.NewSize.Width < MinTopWidth)
        {
            if (TopRowVerticalContent != null)
            {
                TopRowGrid.Visibility = Visibility.Collapsed;
                TopRowVerticalGrid.Visibility = Visibility.Visible;
                TopRowVerticalGrid.Width = e.NewSize.Width;
            }
        }
        else
        {
            if (TopRowGrid != null)
            {
                TopRowGrid.Visibility = Visibility.Visible;
                TopRowVerticalGrid.Visibility = Visibility.Collapsed;
            }
        }
        
        // Runs on every size change, whichever top row is shown.
        ChangeStackPanelSize(e.NewSize.Width);
    }

    private void SortButtonOnClick(object sender, RoutedEventArgs e)
    {
        // Toggles the shaping row between collapsed (0) and a fixed 250 pixels. The height must be
        // assigned before the text below, which reads the new value to choose its wording.
        SortRowHeight = SortRowHeight.Value.IsEqual(0)
            ? new GridLength(250)
            : new GridLength(0);
        ShapingButtonText = SortRowHeight.Value.IsEqual(0) ? "Show Shaping Controls" : "Hide Shaping Controls";
        // Raised only from this toggle, not on resize, after both properties are updated, so
        // handlers reading TopContentHeight already see the new SortRowHeight.
        TopRowHeightChanged?.Invoke(this, EventArgs.Empty);
    }
}
