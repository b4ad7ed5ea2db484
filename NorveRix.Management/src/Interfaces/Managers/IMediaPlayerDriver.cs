/*
 * Contract for one media player driver. It opens or connects to the player, drives playback,
 * seeking and the player's playlist, and reports state changes through property change
 * notifications and the Closed event.
 */
using System.ComponentModel;
using NorveRix.Management.Enumerations;
using NorveRix.Models.MediaPlayback;
using NorveRix.Settings.MediaPlayback;
using VaraniumSharp.Attributes;
using VaraniumSharp.DryIoc.Attributes;

namespace NorveRix.Management.Interfaces.Managers;

[AutomaticConcretionContainerRegistration]
[DisposableTransient]
public interface IMediaPlayerDriver : INotifyPropertyChanged, IDisposable
{
    event EventHandler Closed;

    string DriverName { get; }
    
    /// <summary>
    /// IsConnected and IsStopped are settable, so code outside the driver can change this state as
    /// well as read it.
    /// </summary>
    bool IsConnected { get; set; }
    
    bool IsStopped { get; set; }
    
    bool IsPaused { get; }
    
    bool Mute { get; set; }

    bool IsFullscreen { get; set; }
    
    bool IsPlaying { get; }

    PlayerStateEnums PlaybackState { get; set; }

    string? CurrentFile { get; }

    TimeSpan PlaybackDuration { get; }

    /// <summary>
    /// Setting PlaybackPosition is the property form of a seek; SeekAsync is the awaitable form.
    /// </summary>
    TimeSpan PlaybackPosition { get; set; }

    List<MediaPlayerPlaylistObject>? Playlist { get; set; }

    int Progress { get; }

    string TimeDisplay { get; }
    
    Guid DriverId { get; }
    
    /// <summary>
    /// Adds several files in one call; AddFileToPlaylistAsync adds a single file.
    /// </summary>
    Task AddFilesToPlaylistAsync(List<string> filePaths);
    Task GetPlaylistAsync();

    Task InsertIntoPlaylistAsync(int index, string filePath);

    Task PlayFileAtPlaylistIndexAsync(int index);

    Task SeekAsync(TimeSpan location);
    
    /// <summary>
    /// Connectable, SupportPlaylist, PlaylistRearranging and SupportArbitraryPlaylistStartLocation
    /// describe what an implementation can do, so check them before using the matching members.
    /// </summary>
    bool Connectable { get; }
    
    bool SupportPlaylist { get; }
    
    bool PlaylistRearranging { get; }
    
    bool SupportArbitraryPlaylistStartLocation { get; }
    
    /// <summary>
    /// The bool result tells whether the player could be opened with these settings.
    /// </summary>
    Task<bool> OpenMediaPlayer(MediaPlayerDriverSettings driverSettings);
    
    void CloseMediaPlayer();

    Task PlayAsync();

    Task PauseAsync();

    Task StopAsync();

    Task PlayFileAsync(string filePath);

    Task DisplayMessageAsync(string message);

    /// <summary>
    /// The bool result tells whether the connection was made.
    /// </summary>
    Task<bool> ConnectAsync();

    void Disconnect();

    Task PlayPlaylistFileAsync(string filepath);

    Task AddFileToPlaylistAsync(string filePath);

    void PlayNext();

    void PlayPrevious();

    void ShowHidePlaylist();

    Task RemoveFileFromPlaylistAsync(string filePath);

    Task ClearPlaylistAsync();
}
