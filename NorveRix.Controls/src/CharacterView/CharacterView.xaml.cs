using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.CharacterView;
using Microsoft.UI.Xaml;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.CharacterView;

/// <summary>
/// Represents the character view UI component used to display a grid of characters.
/// </summary>
[ExcludeFromCodeCoverage]
[DisplayComponent(innerTitle: InnerTitle, contentIdentifier: ContentIdentifier, outerTitle: "Characters & Seiyuu", 100, 100, typeof(ICharacterView))]
[AutomaticContainerRegistration(typeof(ICharacterView))]
public sealed partial class CharacterView : ICharacterView
{
    private const string InnerTitle = "Characters";
    /// <summary>
    /// This fixed identifier is passed to the base class and the DisplayComponent attribute.
    /// Changing it gives the component a new identity.
    /// </summary>
    private const string ContentIdentifier = "4d5eaa7f-e77b-460c-93f5-455dfbacb316";

    /// <summary>
    /// Initializes a new instance of the <see cref="CharacterView"/> class.
    /// </summary>
    /// <param name="characterViewContext">The context for character view settings and interactions.</param>
    public CharacterView(CharacterViewContext characterViewContext)
        : base(ContentIdentifier, InnerTitle, characterViewContext)
    {
        InitializeComponent();
        // Context is assigned after InitializeComponent. The x:Bind bindings to Context in the
        // XAML must find it set when they first update.
        Context = characterViewContext;
    }

    /// <inheritdoc />
    public CharacterViewContext Context { get; }

    /// <inheritdoc />
    public override async Task InitAsync()
    {
        await InitAsync(CharacterGrid).ConfigureAwait(false);
    }

    /// <summary>
    /// Adjusts the size of the <see cref="CharacterGrid"/> whenever the size of the UI component changes.
    /// </summary>
    /// <param name="sender">The source of the size change event.</param>
    /// <param name="e">The event data.</param>
    private void CharacterView_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Subtracting 20 keeps the grid inside the panel, and the 20 matches the grid's 20-unit
        // left padding in the XAML. For example, a 600-wide panel gives a 580-wide grid. A panel
        // narrower than 20 would give a negative width.
        CharacterGrid.Width = e.NewSize.Width-20;
    }
}
