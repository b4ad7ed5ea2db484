/*
 * Provides a searching display component registered for ISearchBox; the injected search manager is
 * exposed as Context, and the explicit IDisplayComponent size members forward to the control's own
 * Height and Width.
 */
using NorveRix.Controls.Interfaces.AnimeSearch;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.AnimeSearch;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(ISearchBox))]
[DisplayComponent("Anime Search Box", "91523893-bedb-40e3-8a0a-5d5b2b349bad", "Searching", 100d, 100d, typeof(ISearchBox))]
public sealed partial class SearchBox : DisplayComponentBase, ISearchBox, IDisplayComponent
{
	private const string InnerTitle = "Anime Search Box";
	/// <summary>
	/// Same identifier as in the DisplayComponent attribute; passed with the title to the base
	/// constructor.
	/// </summary>
	private const string ContentIdentifier = "91523893-bedb-40e3-8a0a-5d5b2b349bad";

	public SearchBox(ISearchManager searchManager) : base(ContentIdentifier, InnerTitle)
	{
		InitializeComponent();
		Context = searchManager;
	}

	public ISearchManager Context { get; }

	/// <summary>
	/// Explicit implementation, so IDisplayComponent callers resize this element itself.
	/// </summary>
	double IDisplayComponent.Height
	{
		get => base.Height;
		set => base.Height = value;
	}

	double IDisplayComponent.Width
	{
		get => base.Width;
		set => base.Width = value;
	}
}
