using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.MediaPlayback;
using NorveRix.Controls.Shared.UiBases;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;

namespace NorveRix.Controls.ControlsMediaPlayback;

/// <summary>
/// A user control that allows for user interaction with a media player.
/// Simulates standard buttons such as play, pause, stop, and connect.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IMediaPlayerControl))]
[DisplayComponent(InnerTitle, ContentIdentifier, "Media Playback", 100, 100, typeof(IMediaPlayerControl))]
public sealed partial class MediaPlayerControl : DisplayComponentBase,
	IMediaPlayerControl // IMediaPlayerControl so it can be DI'd for the control package component dock manager
{
	private const string InnerTitle = "Player Controls";
	/// <summary>
	/// Used by both the DisplayComponent attribute and the base constructor, so the two always
	/// match.
	/// </summary>
	private const string ContentIdentifier = "a9ec94e5-20fd-46ed-84c8-1fa43dbc767b";

	private bool _isInitialized;

	/// <summary>
	/// Initializes a new instance of the <see cref = "MediaPlayerControl" /> class.
	/// </summary>
	/// <param name="mediaPlayerControlContext">The data source for this user control.</param>
	public MediaPlayerControl(MediaPlayerControlContext mediaPlayerControlContext)
		: base(ContentIdentifier, InnerTitle)
	{
		InitializeComponent();
		Context = mediaPlayerControlContext;
	}

	/// <summary>
	/// The data source for this user control.
	/// </summary>
	public MediaPlayerControlContext Context { get; }

	/// <inheritdoc />
	public async ValueTask DisposeAsync()
	{
		// Resumes on the captured UI context.
		await Context.DisposeAsync().ConfigureAwait(true);
	}

	private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		// The first SelectionChanged is treated as the SelectedDriver binding applying its initial
		// value, not a user choice, so it is skipped and does not start a connection.
		if (!_isInitialized)
		{
			_isInitialized = true;
			return;
		}

		DriverFlyout.Hide();
		// Not awaited, so the handler returns before the connection attempt completes.
		Context.ConnectToMediaPlayerAsync();
	}
}
