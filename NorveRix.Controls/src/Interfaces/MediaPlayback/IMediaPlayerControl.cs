namespace NorveRix.Controls.Interfaces.MediaPlayback;

/// <summary>
/// The type the media player control pane is registered and resolved under
/// </summary>
public interface IMediaPlayerControl;
