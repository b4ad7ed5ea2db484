/*
 * Contract for the layer that sits between the UI and an IMediaPlayerDriver. It keeps its own
 * observable playlist of InternalPlaylistItem entries, connects through driver settings, and
 * exposes Enable flags and display strings for bindings.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using NorveRix.Models.MediaPlayback;
using NorveRix.Settings.MediaPlayback;

namespace NorveRix.Management.Interfaces.Managers;

public interface IMediaPlayerManager : INotifyPropertyChanged
{
    bool EnableClear { get; }

    bool EnablePlayPause { get; }

    bool EnablePlaylist { get; }

    bool EnableStop { get; }

    string ExpectedDuration { get; }

    string ExpectedCompletionTime { get; set; }

    bool IsConnected { get; }
    
    bool IsConnecting { get; }

    int ItemsInPlaylist { get; }

    string PlayTooltip { get; }
    
    string CurrentTitle { get; }

    IMediaPlayerDriver MediaPlayer { get; }

    InternalPlaylistItem CurrentFile { get; }

    ObservableCollection<InternalPlaylistItem> Playlist { get; }
    
    /// <summary>
    /// Raised when the connection state changes, so bindings such as IsConnected and the Enable
    /// flags can refresh.
    /// </summary>
    event EventHandler ConnectionChange;

    Task ClearPlaylistAsync();
    
    /// <summary>
    /// With disconnectIfConnected set, an existing connection may be dropped before connecting
    /// again.
    /// </summary>
    Task ConnectToMediaPlayerAsync(MediaPlayerDriverSettings driverSettings,
        bool disconnectIfConnected = false);

    /// <summary>
    /// The bool result tells whether the insert succeeded; pushToMediaPlayer defaults to true.
    /// </summary>
    Task<bool> InsertFileIntoThePlaylistAsync(int fileId, int providerId, string animeTitle, string animeType, int index, bool pushToMediaPlayer = true);

    Task PlayFileFromPlaylistAsync(string filePath);

    Task PlayPausePlaybackAsync(MediaPlayerDriverSettings driverSettings,
        bool connectIfNotConnected);

    Task StopPlaybackAsync();

    /// <summary>
    /// Takes the new progress as a whole-number percentage.
    /// </summary>
    void UpdateProgressPercentageValue(int newPercentage);
}
