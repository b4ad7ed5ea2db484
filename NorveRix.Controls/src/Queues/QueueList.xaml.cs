/*
 * Display component holding a queue grid, built from an injected QueueListContext that it exposes
 * unchanged through Context; its size-change handler keeps the grid's width tied to the control's
 * width.
 */
using NorveRix.Controls.Interfaces.Queues;
using NorveRix.Controls.Shared;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Queues;

[AutomaticContainerRegistration(typeof(IQueueList))]
[ExcludeFromCodeCoverage]
[DisplayComponent
(
    "Queue List",
    "22234ea5-ff3a-45f5-bd74-546df840df76",
    "Anime",
    100,
    100,
    typeof(IQueueList)
)]
public sealed partial class QueueList : DisplayComponentBase, IQueueList, IDisplayComponent
{
    /// <summary>
    /// Both constants repeat the title and identifier given in the DisplayComponent attribute and
    /// are passed to the base constructor.
    /// </summary>
    private const string InnerTitle = "Queue List";
    private const string ContentIdentifier = "22234ea5-ff3a-45f5-bd74-546df840df76";

    public QueueList(QueueListContext context) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();

        Context = context;
    }

    public QueueListContext Context { get; }
    
    private void ControlOnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Keeps the grid 20 units narrower than the control, so a new width of 400 gives a grid
        // width of 380.
        QueueGrid.Width = e.NewSize.Width - 20;
    }
}
