/*
 * A WinUI display component, registered through its attributes, that hands its identifier, title
 * and context to a disposable base and maps the interface's size members onto the element's own
 * layout size.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.SourceLink;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase.Events;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;
using NorveRix.Controls.Shared.UiBases;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.SourceLink;

[DisplayComponent(InnerTitle, ContentIdentifier,
    nameof(ComponentCollection.Anime), 100, 100, typeof(ISourceLink))]
[AutomaticContainerRegistration(typeof(ISourceLink))]
[ExcludeFromCodeCoverage]
public sealed partial class SourceLink : DisposableDisplayComponentBase, ISourceLink
{
    private const string InnerTitle = "Sourcce Link";
    /// <summary>
    /// Both the attribute and the base constructor read these constants, so one edit changes both.
    /// </summary>
    private const string ContentIdentifier = "292128be-01c3-4225-869c-48a082884b34";

    public SourceLink(SourceLinkContext sourceLinkContext) : base(ContentIdentifier, InnerTitle, sourceLinkContext)
    {
        InitializeComponent();
        // The same context instance given to the base is kept here for the control's data fields.
        Context = sourceLinkContext;
    }

    /// <summary>
    /// The context to link the data fields of this control to
    /// </summary>
    public SourceLinkContext Context { get; }

    /// <summary>
    /// Explicit implementations forward to the element's Height and Width.
    /// </summary>
    double IDisplayComponent.Height
    {
        get => Height;
        set => Height = value;
    }

    double IDisplayComponent.Width
    {
        get => Width;
        set => Width = value;
    }
}
