/*
 * Drives an MPC-HC player over a TCP socket, sending one JSON-serialized MpcCommand per line and
 * reading one JSON MpcReceiveCommand per line in a background loop. OpenMediaPlayer either
 * attaches to or starts a local player process, or goes straight to ConnectAsync for a remote one.
 * ConnectAsync then starts AwaitCommunicationAsync, which hands each incoming message to a handler
 * found by reflection from MpcMessageHandler attributes. Handlers update the bindable state
 * properties, and some reply with further commands. Playlist-changing calls take
 * _playlistChangeLock, and only the handler for the next "Playlist" message releases it, so each
 * change waits for the player to report its updated playlist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Management.Enumerations;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Wrappers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.MediaPlayback;
using NorveRix.Settings.MediaPlayback;
using Polly;
using Serilog;
using VaraniumSharp.Interfaces.Wrappers;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using PlayerState = NorveRix.Management.Enumerations.PlayerStateEnums;

namespace NorveRix.Management.Managers.MediaPlayback.TcpDriver
{
    [MediaPlayerDriver(DriverIdString, InternalDriverName, true, true, true, true, true)]
    public sealed class MpcHcTcpDriver : IMediaPlayerDriver, INotifyPropertyChanged, IDisposable
    {
        #region Constants

        private const string InternalDriverName = "MPC-HC TCP";
        private const string DriverIdString = "5609a49b-2de3-41a8-bfdd-3db8e3464add";

        #endregion

        #region Fields

        private readonly IDialogs _dialogs;
        private readonly IFileWrapper _fileWrapper;
        private readonly ILogger _logger;
        /// <summary>
        /// Maps an incoming message name such as "API.Connection" to its attributed handler.
        /// SetupMessageHandlerDictionary fills it once, from the constructor.
        /// </summary>
        private readonly Dictionary<string, Func<MpcReceiveCommand, Task>> _mpcMessageHandlerDictionary;
        private readonly IProcessWrapper _processWrapper;
        /// <summary>
        /// Held from a playlist-changing request until HandlePlaylistContentAsync gets the player's
        /// next playlist. The lock is not released by the method that takes it, except in
        /// RemoveFileFromPlaylistAsync when the file is not found.
        /// </summary>
        private readonly SemaphoreSlim _playlistChangeLock = new SemaphoreSlim(1);
        /// <summary>
        /// Serializes HandlePlaylistContentAsync, because each incoming message is handled on its
        /// own thread-pool task and two playlist messages could otherwise be processed at the same
        /// time.
        /// </summary>
        private readonly SemaphoreSlim _playlistHandlerLock = new SemaphoreSlim(1);
        private readonly ISocketFactory _socketFactory;
        private readonly XamlRootHelper _xamlRootHelper;
        private string? _currentFile;
        private MediaPlayerDriverSettings? _driverSettings;
        /// <summary>
        /// Set on connect so that the playlist message which follows the initial clear is swallowed
        /// instead of replacing Playlist.
        /// </summary>
        private bool _ignoreEmptyPlaylist;
        /// <summary>
        /// Set on connect so that the first playlist message the player sends triggers a
        /// ClearPlaylist rather than being adopted.
        /// </summary>
        private bool _initialPlaylist;
        private bool _isConnected;
        private bool _isFullscreen;
        private bool _isPaused;
        private bool _isPlaying;
        private bool _isStopped;
        /// <summary>
        /// True after the player reports the Closed state, meaning no media is loaded. PlayAsync
        /// then starts the first playlist entry, because a plain Play would have nothing to play.
        /// </summary>
        private bool _mediaClosed;
        private bool _mute;
        private TimeSpan _playbackDuration;
        private TimeSpan _playbackPosition;
        private PlayerState _playbackState;
        private Process? _playerProcess;
        private List<MediaPlayerPlaylistObject> _playlist;
        private int _progress;
        private ISocketAssistant? _server;
        private string? _timeDisplay;
        /// <summary>
        /// After HandlePlaylistContentAsync rebuilds the playlist, a non-empty value here is played
        /// and then reset to empty.
        /// </summary>
        private string? _requestPlay;

        #endregion

        #region Constructor

        public MpcHcTcpDriver(ILogger logger, IProcessWrapper processWrapper, IFileWrapper fileWrapper, ISocketFactory socketFactory,
            IDialogs dialogs, XamlRootHelper xamlRootHelper)
        {
            _processWrapper = processWrapper;
            _fileWrapper = fileWrapper;
            _socketFactory = socketFactory;
            _dialogs = dialogs;
            _xamlRootHelper = xamlRootHelper;
            _logger = logger.ForContext<MpcHcTcpDriver>();
            _mpcMessageHandlerDictionary = new Dictionary<string, Func<MpcReceiveCommand, Task>>();
            Playlist = new List<MediaPlayerPlaylistObject>();
            SetupMessageHandlerDictionary();
        }

        #endregion

        #region Events

        public event EventHandler? Closed;
        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region Properties

        public string? CurrentFile
        {
            get => _currentFile;
            private set
            {
                // Each setter returns early on an equal value, so PropertyChanged is raised only
                // for real changes; strings compare ordinally.
                if (string.Equals(_currentFile, value, StringComparison.Ordinal))
                {
                    return;
                }

                _currentFile = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Parsed from the constant on every read, so each call returns an equal Guid.
        /// </summary>
        public Guid DriverId => new Guid(DriverIdString);

        public string DriverName => InternalDriverName;

        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (_isConnected == value)
                {
                    return;
                }

                _isConnected = value;
                OnPropertyChanged();
            }
        }

        public bool IsFullscreen
        {
            get => _isFullscreen;
            set
            {
                if (_isFullscreen == value)
                {
                    return;
                }

                _isFullscreen = value;
                OnPropertyChanged();
            }
        }

        public bool IsPaused
        {
            get => _isPaused;
            private set
            {
                if (_isPaused == value)
                {
                    return;
                }

                _isPaused = value;
                OnPropertyChanged();
            }
        }

        public bool IsPlaying
        {
            get => _isPlaying;
            private set
            {
                if (_isPlaying == value)
                {
                    return;
                }

                _isPlaying = value;
                OnPropertyChanged();
            }
        }

        public bool IsStopped
        {
            get => _isStopped;
            set
            {
                if (_isStopped == value)
                {
                    return;
                }

                _isStopped = value;
                OnPropertyChanged(nameof(IsStopped));
            }
        }

        public bool Mute
        {
            get => _mute;
            set
            {
                if (_mute == value)
                    return;

                _mute = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan PlaybackDuration
        {
            get => _playbackDuration;
            private set
            {
                if (TimeSpan.Equals(_playbackDuration, value))
                {
                    return;
                }

                _playbackDuration = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan PlaybackPosition
        {
            get => _playbackPosition;
            set
            {
                if (TimeSpan.Equals(_playbackPosition, value))
                {
                    return;
                }

                _playbackPosition = value;
                OnPropertyChanged();
            }
        }

        public PlayerState PlaybackState
        {
            get => _playbackState;
            set
            {
                if (_playbackState == value)
                {
                    return;
                }

                _playbackState = value;
                OnPropertyChanged();
            }
        }

        public List<MediaPlayerPlaylistObject> Playlist
        {
            get => _playlist;
            set
            {
                // This is reference equality for List, so adding to the existing list raises no
                // notification. Handlers therefore assign a new list instance.
                if (Equals(_playlist, value))
                {
                    return;
                }

                _playlist = value;
                OnPropertyChanged();
            }
        }

        public bool PlaylistRearranging => true;

        public int Progress
        {
            get => _progress;
            private set
            {
                if (_progress == value)
                {
                    return;
                }

                _progress = value;
                OnPropertyChanged();
            }
        }

        public bool Connectable => true;

        public bool SupportArbitraryPlaylistStartLocation => true;

        public bool SupportPlaylist => true;

        public string TimeDisplay
        {
            get => _timeDisplay;
            private set
            {
                if (string.Equals(_timeDisplay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _timeDisplay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Takes the playlist lock once for the whole batch and sends one insert per file, spaced
        /// 100 ms apart. The lock is released when the player reports the resulting playlist.
        /// </summary>
        public async Task AddFilesToPlaylistAsync(List<string> filePaths)
        {
            // An empty list returns before the lock is taken, since no playlist reply would come
            // to release it.
            if (filePaths.Count == 0)
            {
                return;
            }

            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            foreach (var file in filePaths)
            {
                // Playlist.Count + 1 is used as the insert index; Playlist itself does not change
                // until a Playlist message arrives.
                await SendCommandToClientAsync(MpcCommands.InsertPlaylistEntry, file, Playlist.Count + 1).ConfigureAwait(false);
                await Task.Delay(100).ConfigureAwait(false);
            }
        }

        public async Task AddFileToPlaylistAsync(string filePath)
        {
            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            await SendCommandToClientAsync(MpcCommands.InsertPlaylistEntry, filePath, Playlist.Count + 1).ConfigureAwait(false);
        }

        public async Task ClearPlaylistAsync()
        {
            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            await SendCommandToClientAsync(MpcCommands.ClearPlaylist, string.Empty).ConfigureAwait(false);
        }

        /// <summary>
        /// Disposing the Process object releases only this handle to it and does not end the
        /// player.
        /// </summary>
        public void CloseMediaPlayer()
        {
            CloseConnection();
            _playerProcess?.Dispose();
            _playerProcess = null;
        }

        public async Task<bool> ConnectAsync()
        {
            // A missing settings object or port 0 both fall back to port 13580.
            var port = _driverSettings?.Port ?? 0;
            if (port == 0)
            {
                _logger.Warning("No port specified - Attempting to use the default");
                port = 13580;
            }

            // The address used is RemoteIp when set, otherwise the local address. When
            // RemoteConnection is false, the local address is always used, even if RemoteIp is
            // set.
            var remoteIpAddress = _driverSettings?.RemoteIp ?? StaticStringMediaPlayback.LocalIp;
            if (_driverSettings?.RemoteConnection == false)
            {
                remoteIpAddress = StaticStringMediaPlayback.LocalIp;
            }

            try
            {
                var ipToUse = IPAddress.Parse(remoteIpAddress);
                var endpoint = new IPEndPoint(ipToUse, port);
                _server = _socketFactory.Create();
                _server.SetupSocket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // The message dialog is shown only for remote connections. A local failure only
                // returns false, with the retry warnings already logged.
                if (!await ConnectWithRetryAsync(endpoint).ConfigureAwait(false))
                {
                    if (_driverSettings?.RemoteConnection ?? false)
                    {
                        _logger.Warning("Could not connect to the specified remote endpoint at {IpAddress}:{Port}", ipToUse, port);
                        await _dialogs.ShowMessageDialogAsync("MPC-HC Connection failed",
                            $"Could not connect to MPC-HC at {ipToUse}:{port}\r\nEnsure MPC-HC is running and that the TCP API is enabled then try again",
                            _xamlRootHelper.XamlRoot).ConfigureAwait(false);
                    }

                    return false;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to connect to MPC-HC");
                return false;
            }

            // The reader and writer are created only after a successful connect. Both
            // SendCommandToClientAsync and AwaitCommunicationAsync do nothing while they are null.
            _server.SetupStreams();
            // Takes the playlist lock for the connection handshake. Other playlist calls block
            // until the second playlist message, the one after the initial clear, releases it.
            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            _initialPlaylist = true;
            _ignoreEmptyPlaylist = true;
            // The read loop runs unawaited in the background, so ConnectAsync returns true as soon
            // as the socket is open. IsConnected is set later, when the player sends
            // API.Connection.
            _ = Task.Run(AwaitCommunicationAsync);

            return true;
        }

        public void Disconnect()
        {
            CloseConnection();
        }

        public async Task DisplayMessageAsync(string message)
        {
            await SendCommandToClientAsync(MpcCommands.ShowOnScreenMessage, message).ConfigureAwait(false);
        }

        /// <summary>
        /// Disposes the change lock, so any playlist call made after this throws
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _playlistChangeLock.Dispose();
            _playerProcess?.Dispose();
        }

        /// <summary>
        /// Asks the player for its playlist. The reply goes through HandlePlaylistContentAsync,
        /// which replaces Playlist and releases the lock taken here.
        /// </summary>
        public async Task GetPlaylistAsync()
        {
            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            await SendCommandToClientAsync(MpcCommands.GetCurrentPlaylist, string.Empty).ConfigureAwait(false);
        }

        /// <summary>
        /// The index is sent as given, and the local Playlist only reflects the insert after the
        /// player's next playlist message.
        /// </summary>
        public async Task InsertIntoPlaylistAsync(int index, string filePath)
        {
            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            await SendCommandToClientAsync(MpcCommands.InsertPlaylistEntry, filePath, index).ConfigureAwait(false);
        }

        /// <summary>
        /// Stores the settings that ConnectAsync reads later, so this must run before any connect.
        /// </summary>
        public async Task<bool> OpenMediaPlayer(MediaPlayerDriverSettings driverSettings)
        {
            _driverSettings = driverSettings;
            // Remote players are never started or watched, so Closed is not raised from a process
            // exit in this mode.
            if (driverSettings.RemoteConnection)
            {
                _logger.Verbose("Remote connection - MPC-HC will not be started");
                return await ConnectAsync().ConfigureAwait(false);
            }

            var useDefaultPath = false;
            var playerPath = driverSettings.ExecutablePath;
            if (string.IsNullOrEmpty(playerPath))
            {
                _logger.Warning("MPC-HC path is empty - Default path for MPC-HC will be used");
                playerPath = @"C:\Program Files\MPC-HC\mpc-hc64.exe";
                useDefaultPath = true;
            }

            try
            {
                // An already running process with the same executable name (for example "mpc-hc64"
                // for the default path) is reused instead of starting a second one.
                var processName = Path.GetFileNameWithoutExtension(playerPath);
                _playerProcess = _processWrapper.GetProcessesByName(processName).FirstOrDefault();
                if (_playerProcess == null)
                {
                    // Only the default path is checked on disk; a configured path is passed to
                    // Start as is, and any failure is caught below.
                    if (useDefaultPath && !_fileWrapper.FileExists(playerPath))
                    {
                        _logger.Warning("No valid path for MPC-HC could be found and no running instance of MPC-HC exists");
                        return false;
                    }

                    _playerProcess = _processWrapper.Start(playerPath, string.Empty, true);
                    if (_playerProcess == null)
                    {
                        _logger.Error("Failed to start MPC-HC");
                        return false;
                    }
                }

                // Needed for Exited to fire, which drives HandleClose when the player process
                // ends.
                _playerProcess.EnableRaisingEvents = true;
                _playerProcess.Exited += PlayerProcessOnExited;

                return await ConnectAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to start MPC-HC");
                return false;
            }
        }

        public async Task PauseAsync()
        {
            await SendCommandToClientAsync(MpcCommands.Pause, string.Empty).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends PlayPlaylistFile for entry 0 when the player has reported Closed and the playlist
        /// is not empty. In every other case it sends a plain Play.
        /// </summary>
        public async Task PlayAsync()
        {
            if (_mediaClosed && Playlist.Count > 0)
            {
                var firstFile = Playlist[0].FilePath;
                await SendCommandToClientAsync(MpcCommands.PlayPlaylistFile, firstFile).ConfigureAwait(false);
                return;
            }

            await SendCommandToClientAsync(MpcCommands.Play, string.Empty).ConfigureAwait(false);
        }

        public async Task PlayFileAsync(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                await SendCommandToClientAsync(MpcCommands.PlayPlaylistFile, filePath).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The index must lie within the local Playlist; an out-of-range value throws from the List
        /// indexer before anything is sent.
        /// </summary>
        public async Task PlayFileAtPlaylistIndexAsync(int index)
        {
            var file = Playlist[index];
            await SendCommandToClientAsync(MpcCommands.PlayPlaylistFile, file.FilePath).ConfigureAwait(false);
        }

        public void PlayNext()
        {
            _logger.Warning("PlayNext is not implemented");
        }

        /// <summary>
        /// Sends the command only if the path is in the local Playlist, matched by exact ordinal
        /// string equality.
        /// </summary>
        public async Task PlayPlaylistFileAsync(string filepath)
        {
            var file = Playlist.Find(x => x.FilePath == filepath);
            if (file == null)
            {
                _logger.Warning("Could not find file {FilePath} in the playlist", filepath);
                return;
            }

            await SendCommandToClientAsync(MpcCommands.PlayPlaylistFile, filepath).ConfigureAwait(false);
        }

        public void PlayPrevious()
        {
            _logger.Warning("PlayPrevious is not implemented");
        }

        /// <summary>
        /// Looks the file up in the local Playlist under the lock and sends its zero-based position
        /// for removal.
        /// </summary>
        public async Task RemoveFileFromPlaylistAsync(string filePath)
        {
            await _playlistChangeLock.WaitAsync().ConfigureAwait(false);
            var file = Playlist.Find(x => x.FilePath == filePath);
            if (file == null)
            {
                _logger.Warning("Couldn't find requested file {FilePath} for removal", filePath);
                // No playlist reply follows a not-found path, so the lock is released here instead
                // of in the handler.
                _playlistChangeLock.Release();
                return;
            }

            var index = Playlist.IndexOf(file);
            await SendCommandToClientAsync(MpcCommands.RemovePlaylistEntry, string.Empty, index).ConfigureAwait(false);
        }

        /// <summary>
        /// The position is sent as total milliseconds in invariant culture, e.g. 90 seconds becomes
        /// "90000".
        /// </summary>
        public async Task SeekAsync(TimeSpan location)
        {
            await SendCommandToClientAsync(MpcCommands.SeekTo, location.TotalMilliseconds.ToString(CultureInfo.InvariantCulture)).ConfigureAwait(false);
        }

        public void ShowHidePlaylist()
        {
            _logger.Warning("Show/Hide of playlist is not implemented");
        }

        public async Task StopAsync()
        {
            await SendCommandToClientAsync(MpcCommands.Stop, string.Empty).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads line by line until the stream ends or an error stops it. Each parsed message is
        /// dispatched on its own task, so handlers can run concurrently and in any order.
        /// </summary>
        private async Task AwaitCommunicationAsync()
        {
            if (_server?.StreamReader == null)
            {
                _logger.Warning("StreamReader is null - Cannot communicate with MPC-HC");
                return;
            }

            while (true)
            {
                try
                {
                    var jsonString = await _server.StreamReader.ReadLineAsync().ConfigureAwait(false);
                    // ReadLineAsync returns null at end of stream, which means the player closed
                    // the socket.
                    if (jsonString == null)
                    {
                        _logger.Verbose("MPC-HC closed the socket connection");
                        CloseConnection();
                        break;
                    }

                    // Blank lines are skipped; a line that deserializes to null is dropped.
                    if (!string.IsNullOrEmpty(jsonString))
                    {
                        var command = JsonSerializer.Deserialize<MpcReceiveCommand>(jsonString);
                        if (command != null)
                        {
                            // Dispatch is not awaited, so a slow handler never delays reading the
                            // next line.
                            _ = Task.Run(() => { HandleCommand(command); });
                        }
                    }
                }
                catch (SocketException e)
                {
                    // Only a SocketException whose inner message mentions "closed" ends the loop;
                    // any other socket error is ignored and the next line is read.
                    if (e.InnerException?.Message.Contains("closed", StringComparison.InvariantCultureIgnoreCase) ?? false)
                    {
                        _logger.Verbose(e, "MPC-HC closed the socket connection");
                        CloseConnection();
                        break;
                    }
                }
                catch (Exception e)
                {
                    // Any other exception stops reading without calling CloseConnection, so
                    // IsConnected and the streams stay as they were.
                    _logger.Error(e, "Failed to communicate with MPC-HC");
                    break;
                }
            }
        }

        /// <summary>
        /// Sets IsConnected to false even if no socket exists. It then closes the streams and
        /// socket and nulls both streams, so later sends log a warning and return.
        /// </summary>
        private void CloseConnection()
        {
            IsConnected = false;
            if (_server == null)
            {
                return;
            }

            _server.StreamWriter?.Close();
            _server.StreamReader?.Close();
            _server.Close();
            _server.StreamWriter = null;
            _server.StreamReader = null;
        }

        /// <summary>
        /// Sets PlaybackState to Connecting, then tries the connect up to four times, waiting 500
        /// microseconds, 1 s and 3 s between tries. It returns true only if one attempt succeeds;
        /// the last exception is captured, not thrown.
        /// </summary>
        private async Task<bool> ConnectWithRetryAsync(IPEndPoint endpoint)
        {
            PlaybackState = PlayerState.Connecting;
            return (await Policy.Handle<Exception>()
                .WaitAndRetryAsync(new[] { TimeSpan.FromMicroseconds(500), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(3) },
                    (_, timespan) =>
                    {
                        _logger.Warning("Failed to establish connection after {Duration}s", timespan.TotalSeconds);
                    }).ExecuteAndCaptureAsync(() => _server!.ConnectAsync(endpoint))
                .ConfigureAwait(false)).Outcome == OutcomeType.Successful;
        }

        /// <summary>
        /// Runs when the player process exits. It resets the play flags, sets the Closed state,
        /// drops the connection and raises Closed to subscribers.
        /// </summary>
        private void HandleClose()
        {
            IsPlaying = false;
            IsPaused = false;
            IsStopped = false;
            PlaybackState = PlayerState.Closed;
            CurrentFile = string.Empty;
            CloseConnection();
            Closed?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// Message names match the dictionary keys exactly. An unknown name is logged and ignored.
        /// </summary>
        private void HandleCommand(MpcReceiveCommand command)
        {
            if (_mpcMessageHandlerDictionary.TryGetValue(command.Command, out var handler))
            {
                // The handler's task is discarded, so its completion and any exception are not
                // observed here.
                _ = handler.Invoke(command);
                return;
            }

            _logger.Warning("Unknown command {Command} will be ignored", command.Command);
        }

        private void HandlePause()
        {
            IsPlaying = false;
            IsPaused = true;
            IsStopped = false;
            PlaybackState = PlayerState.Paused;
        }

        private void HandlePlay(MpcReceiveCommand command)
        {
            CurrentFile = command.Parameters!.File;
            IsPlaying = true;
            IsPaused = false;
            IsStopped = false;
            PlaybackState = PlayerState.Playing;
        }

        /// <summary>
        /// Zeroes position and duration along with the flags. Both the Stopped and Closed player
        /// states go through here.
        /// </summary>
        private void HandleStop()
        {
            PlaybackPosition = TimeSpan.Zero;
            PlaybackDuration = TimeSpan.Zero;
            IsPlaying = false;
            IsPaused = false;
            IsStopped = true;
            CurrentFile = string.Empty;
            PlaybackState = PlayerState.Stopped;
        }

        /// <summary>
        /// Formats the hours, minutes and seconds components only, so days are dropped. For
        /// example, 25 h 3 min 4 s shows as "01:03:04".
        /// </summary>
        private static string PrettyDuration(TimeSpan span)
        {
            return span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
        }

        private void PlayerProcessOnExited(object? sender, EventArgs e)
        {
            HandleClose();
        }

        /// <summary>
        /// Serializes one MpcCommand as a single JSON line and flushes it so the player receives it
        /// at once. If there is no writer, it logs and returns; write errors are logged and not
        /// rethrown.
        /// </summary>
        private async Task SendCommandToClientAsync(string command, string parameters, int index = 0, int targetIndex = 0)
        {
            if (_server?.StreamWriter == null)
            {
                _logger.Warning("StreamWriter is null - Cannot send command to MPC-HC");
                return;
            }

            try
            {
                var mpcCommand = new MpcCommand
                {
                    Command = command,
                    Parameters = parameters,
                    Index = index,
                    TargetIndex = targetIndex
                };

                var jsonString = JsonSerializer.Serialize(mpcCommand);
                await _server.StreamWriter.WriteLineAsync(jsonString).ConfigureAwait(false);
                await _server.StreamWriter.FlushAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occurred while sending a command to MPC");
            }
        }

        /// <summary>
        /// The PropertyChanged raise is passed as an action to
        /// PropertyChangedNotificationInterceptor.Intercept, together with the property name,
        /// instead of being invoked directly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChangedNotificationInterceptor.Intercept(this,
                () => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)), propertyName);
        }

        /// <summary>
        /// Finds every method on this type, private ones included, that has
        /// MpcMessageHandlerAttribute and binds it to this instance.
        /// </summary>
        private void SetupMessageHandlerDictionary()
        {
            var allMethods = GetType().GetRuntimeMethods().Where(x => x.GetCustomAttributes().Any(z => z is MpcMessageHandlerAttribute)).ToList();
            foreach (var method in allMethods)
            {
                var methodAttribute = method.GetCustomAttribute<MpcMessageHandlerAttribute>();
                if (methodAttribute == null) continue;
                // A tagged method must take an MpcReceiveCommand and return Task, or
                // CreateDelegate throws.
                var methodDelegate = (Func<MpcReceiveCommand, Task>)method.CreateDelegate(typeof(Func<MpcReceiveCommand, Task>), this);
                // Two methods tagged with the same message name make Add throw, which fails
                // construction.
                _mpcMessageHandlerDictionary.Add(methodAttribute.MpcMessage, methodDelegate);
            }
        }

        /// <summary>
        /// First step of the handshake chain: API.Connection sets IsConnected and requests the API
        /// version. API.Version then requests the player status.
        /// </summary>
        [MpcMessageHandler("API.Connection")]
        private async Task HandleApiConnectionAsync(MpcReceiveCommand command)
        {
            IsConnected = command.Parameters!.Connected;
            await SendCommandToClientAsync(MpcCommands.GetApiVersion, string.Empty).ConfigureAwait(false);
        }

        [MpcMessageHandler("API.Version")]
        private async Task HandleApiVersionAsync(MpcReceiveCommand command)
        {
            _logger.Information("MPC-HC TCP API Version: {ApiVersion}", command.Parameters!.Version);
            await SendCommandToClientAsync(MpcCommands.GetPlayerStatus, string.Empty).ConfigureAwait(false);
        }

        [MpcMessageHandler("Player.Fullscreen")]
        private Task HandleFullscreenAsync(MpcReceiveCommand command)
        {
            IsFullscreen = command.Parameters!.IsFullscreen;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Maps the player's reported state onto the flag properties. Only Closed sets
        /// _mediaClosed; the other three states clear it, and any other state value changes
        /// nothing.
        /// </summary>
        [MpcMessageHandler("Player.StateChanged")]
        private Task HandlePlaybackStateChangedAsync(MpcReceiveCommand command)
        {
            if (command.Parameters!.State == PlayerStates.Playing)
            {
                HandlePlay(command);
                _mediaClosed = false;
            }
            else if (command.Parameters.State == PlayerStates.Paused)
            {
                HandlePause();
                _mediaClosed = false;
            }
            else if (command.Parameters.State == PlayerStates.Stopped)
            {
                HandleStop();
                _mediaClosed = false;
            }
            else if (command.Parameters.State == PlayerStates.Closed)
            {
                HandleStop();
                _mediaClosed = true;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The first playlist message after a connect is answered with ClearPlaylist and keeps the
        /// lock held. The next one is ignored and releases the lock. Every later one replaces
        /// Playlist and releases the lock if it is held.
        /// </summary>
        [MpcMessageHandler("Playlist")]
        private async Task HandlePlaylistContentAsync(MpcReceiveCommand command)
        {
            await _playlistHandlerLock.WaitAsync().ConfigureAwait(false);
            try
            {
                // _initialPlaylist is checked before anything else, so the clear runs even if
                // _ignoreEmptyPlaylist is also set.
                if (_initialPlaylist)
                {
                    _initialPlaylist = false;
                    await SendCommandToClientAsync(MpcCommands.ClearPlaylist, string.Empty).ConfigureAwait(false);
                }
                else
                {
                    if (!_ignoreEmptyPlaylist)
                    {
                        var playlist = command.Parameters!.Playlist;
                        var count = 0;
                        var mpcPlaylist = new List<MediaPlayerPlaylistObject>();
                        foreach (var item in playlist!)
                        {
                            var mpcItem = new MediaPlayerPlaylistObject { FilePath = item, Location = count };
                            count++;
                            mpcPlaylist.Add(mpcItem);
                        }

                        // Each entry's Location is its zero-based position, e.g. three paths
                        // become 0, 1 and 2.
                        Playlist = mpcPlaylist;
                        // The requested play runs only after the new list is in place, because
                        // PlayPlaylistFileAsync looks the path up in Playlist.
                        if (!string.IsNullOrEmpty(_requestPlay))
                        {
                            await PlayPlaylistFileAsync(_requestPlay).ConfigureAwait(false);
                        }

                        _requestPlay = string.Empty;
                    }
                    else
                    {
                        _ignoreEmptyPlaylist = false;
                    }

                    // Releasing only when the count is 0 keeps the semaphore from going above 1.
                    // That could happen when a playlist message arrives that no request was
                    // waiting for.
                    if (_playlistChangeLock.CurrentCount == 0)
                    {
                        _playlistChangeLock.Release();
                    }
                }
            }
            finally
            {
                _playlistHandlerLock.Release();
            }
        }

        [MpcMessageHandler("Player.Position")]
        private Task HandlePositionAsync(MpcReceiveCommand command)
        {
            // Duration and position arrive as millisecond strings. If the duration doesn't parse,
            // PlaybackDuration keeps its old value, but milliseconds is 0 below.
            if (long.TryParse(command.Parameters!.Duration, out var milliseconds))
            {
                PlaybackDuration = TimeSpan.FromMilliseconds(milliseconds);
            }

            if (long.TryParse(command.Parameters.Position, out var positionMs))
            {
                PlaybackPosition = TimeSpan.FromMilliseconds(positionMs);
                // The two times are joined with a single backslash, e.g. "00:00:30\00:02:00".
                TimeDisplay = PrettyDuration(PlaybackPosition) + "\\" + PrettyDuration(PlaybackDuration);

                // Progress is a whole-number percentage cut toward zero. For example, 30000 of
                // 120000 ms gives 25, and 40000 of 120000 gives 33. A zero or unparsed duration
                // gives 0.
                if (milliseconds != 0)
                {
                    var division = (decimal)positionMs / (decimal)milliseconds;
                    var percentage = division * 100;
                    Progress = (int)percentage;
                }
                else
                {
                    Progress = 0;
                }
            }

            return Task.CompletedTask;
        }

        #endregion
    }
}
