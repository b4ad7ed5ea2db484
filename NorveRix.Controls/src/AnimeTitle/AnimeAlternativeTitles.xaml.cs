/*
 * A WinUI display component for a pane of alternative anime titles, registered in the container
 * under IAnimeAlternativeTitles; it hands its identifier, title and shared anime context to the
 * base class and exposes that context as a public property.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.AnimeTitle;
using NorveRix.Controls.SharedContext;
using NorveRix.Controls.Shared.UiBases;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.AnimeTitle;

[AutomaticContainerRegistration(typeof(IAnimeAlternativeTitles))]
[DisplayComponent(InnerTitle, ContentIdentifier, "Anime", 100, 100, typeof(IAnimeAlternativeTitles))]
[ExcludeFromCodeCoverage]
public sealed partial class AnimeAlternativeTitles : DisposableDisplayComponentBase, IAnimeAlternativeTitles, IDisplayComponent, INotifyPropertyChanged
{
    private const string InnerTitle = "Anime Alternative Titles";
    /// <summary>
    /// Both the DisplayComponent attribute and the base constructor use this constant, so the two
    /// always stay in step.
    /// </summary>
    private const string ContentIdentifier = "d06c8e17-ac5d-43cd-a6a8-c491fccd12f9";

    public AnimeAlternativeTitles(AnimeDisplayModelContext animeDisplayModelContext)
        : base(ContentIdentifier, InnerTitle, animeDisplayModelContext)
    {
        // Assigned before InitializeComponent, so Context is already set while the markup loads.
        Context = animeDisplayModelContext;
        InitializeComponent();
    }

    /// <summary>
    /// Set once in the constructor; it is the same instance passed to the base class.
    /// </summary>
    public AnimeDisplayModelContext Context { get; }
}
