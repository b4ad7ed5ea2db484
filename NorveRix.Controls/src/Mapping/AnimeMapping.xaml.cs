/*
 * A display component for anime mappings that takes an AnimeMappingContext from its constructor
 * and exposes it to callers. Initialisation and disposal are passed on to that context, and the
 * interface's size properties are backed by the base control's size.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.Mapping;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Models.DisplayModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;
using WinRT;

namespace NorveRix.Controls.Mapping;

/// <summary>
/// Display component for viewing and editing anime mappings.
/// </summary>
[ExcludeFromCodeCoverage]
[DisplayComponent(InnerTitle, ContentIdentifier, "Anime", componentType: typeof(IAnimeMapping), initialHeight: 100, initialWidth: 100)]
[AutomaticContainerRegistration(typeof(IAnimeMapping))]
public sealed partial class AnimeMapping : DisplayComponentBase, IAnimeMapping
{
    private const string InnerTitle = "Mapping Details";
    private const string ContentIdentifier = "7755a8bf-d6b4-4dc5-af77-73e48c0516de";
    
    public AnimeMapping(AnimeMappingContext animeMappingContext) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();
        Context = animeMappingContext;
    }

    public AnimeMappingContext Context { get; }

    /// <summary>
    /// Declared with new, so it hides the base DisposeAsync rather than overriding it; a call
    /// through a DisplayComponentBase reference runs the base version, and this one disposes only
    /// the context.
    /// </summary>
    public new async ValueTask DisposeAsync()
    {
        await Context.DisposeAsync().ConfigureAwait(true);
    }

    public override async Task InitAsync()
    {
        // The context finishes initialising before the base component's own initialisation starts.
        await Context.InitAsync().ConfigureAwait(false);
        await base.InitAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Explicit implementations route IDisplayComponent's Height and Width to the base control's
    /// properties.
    /// </summary>
    double IDisplayComponent.Height { get => base.Height; set => base.Height = value; }

    double IDisplayComponent.Width { get => base.Width; set => base.Width = value; }
}
