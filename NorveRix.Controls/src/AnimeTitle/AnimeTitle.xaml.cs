using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

#nullable enable

namespace NorveRix.Controls.AnimeTitle;

/// <summary>
/// A display component that shows the anime title.
/// </summary>
[DisplayComponent(InnerTitle, ContentIdentifier, "Anime", 100, 100, typeof(Interfaces.AnimeTitle.IAnimeTitle))]
[AutomaticContainerRegistration(typeof(Interfaces.AnimeTitle.IAnimeTitle))]
[ExcludeFromCodeCoverage]
public sealed partial class AnimeTitle : Shared.UiBases.DisplayComponentBase, Interfaces.AnimeTitle.IAnimeTitle
{
	/// <summary>
	/// Title for this component.
	/// </summary>
	private const string InnerTitle = "Anime Title Card";

	/// <summary>
	/// Identifier for this component.
	/// </summary>
	private const string ContentIdentifier = "9427aa2a-2c21-4b19-84c7-3299df93334d";

	/// <summary>
	/// Creates a new <see cref="AnimeTitle"/> type.
	/// </summary>
	/// <param name="animeDisplayModelContext">Context for anime display models.</param>
	public AnimeTitle(SharedContext.AnimeDisplayModelContext animeDisplayModelContext)
		: base(ContentIdentifier, InnerTitle)
	{
		// Context is get-only, so it can be set only here. It is assigned before
		// InitializeComponent because the markup's x:Bind path starts at Context.
		Context = animeDisplayModelContext;
		// This loads the markup, whose TextBlock shows
		// Context.CurrentDisplayModel.DomainAnime.Title one-way.
		InitializeComponent();
	}

	/// <inheritdoc cref="Interfaces.AnimeTitle.IAnimeTitle.Context"/>
	public SharedContext.AnimeDisplayModelContext Context { get; }

	/// <inheritdoc />
	public async ValueTask DisposeAsync()
		=> await Context.DisposeAsync().ConfigureAwait(true);
}
