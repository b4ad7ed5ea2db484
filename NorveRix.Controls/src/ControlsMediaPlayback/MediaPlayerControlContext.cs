/*
 * Builds the player controls' state from the stored shared playback options, picking the default
 * driver configuration, and hands connect and play/pause requests to the media player manager.
 * While the context lives, it listens to the manager's property changes, so the connect button's
 * enabled state and tooltip follow IsConnected and IsConnecting. DisposeAsync removes that
 * listener.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Settings.MediaPlayback;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.ControlsMediaPlayback;

/// <summary>
/// The player controls' data: the driver configurations to connect with, and connect and play/pause
/// through the media player manager.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(MediaPlayerControlContext))]
public sealed class MediaPlayerControlContext : ContextBase
{
    public MediaPlayerControlContext(DispatcherQueueHelper dispatcherQueueHelper, IMediaPlayerManager mediaPlayerManager,
        ISettingManager settingManager) : base(dispatcherQueueHelper)
    {
        MediaPlayerManager = mediaPlayerManager;
        var options = settingManager.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName);
        // With no stored options, the list is empty, SelectedDriver stays null and the connect
        // button is disabled.
        AvailableConfigurations = options?.AvailableSettings ?? [];
        // Takes the configuration whose GUID matches the default setting id, otherwise the first
        // one; an empty list gives null.
        SelectedDriver = AvailableConfigurations.Find(x => x.ConfigurationGuid == options?.DefaultSettingId)
                         ?? AvailableConfigurations.FirstOrDefault();
        MediaPlayerManager.PropertyChanged += MediaPlayerManagerOnPropertyChanged;
    }

    public List<MediaPlayerDriverSettings> AvailableConfigurations { get; }

    /// <summary>
    /// This derived value has no setter of its own; the manager's property changes refresh it
    /// through the handler below.
    /// </summary>
    public bool ConnectButtonEnabled => SelectedDriver is not null && !MediaPlayerManager.IsConnecting;

    public string ConnectTooltip => MediaPlayerManager.IsConnected
        ? "Disconnect from the media player"
        : $"Connect to {SelectedDriver?.ConfigurationName ?? "a media player"}";

    public IMediaPlayerManager MediaPlayerManager { get; }

    public MediaPlayerDriverSettings? SelectedDriver { get; set; }

    /// <summary>
    /// Connects with the selected configuration, or disconnects when connected.
    /// </summary>
    public async Task ConnectToMediaPlayerAsync()
    {
        if (SelectedDriver is not null)
        {
            await MediaPlayerManager.ConnectToMediaPlayerAsync(SelectedDriver, true).ConfigureAwait(false);
        }
    }

    public ValueTask DisposeAsync()
    {
        MediaPlayerManager.PropertyChanged -= MediaPlayerManagerOnPropertyChanged;
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Plays or pauses, connecting with the selected configuration first where needed.
    /// </summary>
    public async Task PlayPauseAsync()
    {
        await MediaPlayerManager.PlayPausePlaybackAsync(SelectedDriver!, true).ConfigureAwait(false);
    }

    private void MediaPlayerManagerOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only these two manager properties change the button state and tooltip, so other changes
        // are ignored.
        if (e.PropertyName is nameof(IMediaPlayerManager.IsConnected) or nameof(IMediaPlayerManager.IsConnecting))
        {
            OnPropertyChanged(nameof(ConnectButtonEnabled));
            OnPropertyChanged(nameof(ConnectTooltip));
        }
    }
}
