/*
 * Marks a WinUI pane titled "Queue" for container registration and as a display component, keeps
 * the injected QueueContext for the view's lifetime, and disposes that context when the view is
 * disposed.
 */
using NorveRix.Controls.Shared.UiBases;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.Converters;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.Queues;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(Interfaces.Queues.IQueueView))]
[DisplayComponent(InnerTitle, ContentIdentifier, "Anime", 100, 100, typeof(Interfaces.Queues.IQueueView))]
public sealed partial class QueueView : DisplayComponentBase, Interfaces.Queues.IQueueView
{
    private new const string InnerTitle = "Queue";
    /// <summary>
    /// The same identifier goes to the DisplayComponent attribute and the base constructor.
    /// </summary>
    private const string ContentIdentifier = "111e6a96-3f54-4a11-89e6-ccf472a4b99a";

    public QueueView(QueueContext queueContext) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();
        Context = queueContext;
    }

    public QueueContext Context { get; }

    public async ValueTask DisposeAsync()
    {
        // Disposing the view also disposes the injected context.
        await Context.DisposeAsync();
    }
}
