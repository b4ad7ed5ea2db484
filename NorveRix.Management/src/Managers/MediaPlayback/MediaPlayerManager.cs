using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.MediaPlayback;
using NorveRix.Settings.MediaPlayback;
using Microsoft.UI.Xaml;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using Timer = System.Timers.Timer;

namespace NorveRix.Management.Managers.MediaPlayback;

/// <inheritdoc cref="IMediaPlayerManager" />
[AutomaticContainerRegistration(typeof(IMediaPlayerManager), ServiceReuse.Singleton)]
public sealed class MediaPlayerManager : IMediaPlayerManager, INotifyPropertyChanged
{
    private InternalPlaylistItem? _currentFile;
    private string _currentTitle;
    private bool _enableClear;
    private bool _enablePlaylist;
    private bool _enablePlayPause;
    private bool _enableStop;
    private string _expectedCompletionTime;
    private string _expectedDuration;
    private bool _isConnected;
    private bool _isConnecting;
    private int _itemsInPlaylist;
    private IMediaPlayerDriver? _mediaPlayer;
    private string _playTooltip;
    private readonly IAnimeCache _animeCache;
    private readonly IDialogs _dialogs;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly IFileCache _fileCache;
    private readonly ILastKnownPositionCache _lastKnownPositionCache;
    private readonly ILogger _logger;
    private readonly IMediaDriverFactory _mediaDriverFactory;
    private readonly ISettingManager _settingManager;
    private readonly IWatchManager _watchManager;
    private readonly XamlRootHelper _xamlRootHelper;
    private int _completionPercentage;
    private bool _doNotReorder;
    private bool _markedAsWatched;
    private bool _playlistUpdateLock;
    private TimeSpan _totalDuration;
    private readonly SemaphoreSlim _addFileSemaphore = new(1);
    private readonly SemaphoreSlim _insertSemaphore = new(1);
    private readonly SemaphoreSlim _mediaPlayerSemaphore = new(1);
    private readonly SemaphoreSlim _playerStartSemaphore = new(1);
    private readonly SemaphoreSlim _playerStartupLock = new(1);
    private readonly SemaphoreSlim _playlistChangeSemaphore = new(1);
    private readonly Lock _playlistLock = new();
    private readonly SemaphoreSlim _playlistOrderLock = new(1);
    private readonly SemaphoreSlim _playlistSemaphore = new(1);
    private readonly SemaphoreSlim _requestSemaphore = new(1);
    private readonly SemaphoreSlim _watchSemaphore = new(1);

    /// <summary>
    ///     Initialises a new instance of <see cref="MediaPlayerManager" />
    /// </summary>
    /// <param name="lastKnownPositionCache">A <see cref="ILastKnownPositionCache" /></param>
    /// <param name="dispatcherQueueHelper">A <see cref="DispatcherQueueHelper" /></param>
    /// <param name="fileCache">A <see cref="IFileCache" /></param>
    /// <param name="animeCache">A <see cref="IAnimeCache" /></param>
    /// <param name="settingManager">An <see cref="ISettingManager" /></param>
    /// <param name="mediaDriverFactory">A <see cref="IMediaDriverFactory" /></param>
    /// <param name="watchManager">An <see cref="IWatchManager" /></param>
    /// <param name="logger">A <see cref="ILogger" /> implementation</param>
    /// <param name="dialogs">A <see cref="IDialogs" /> implementation</param>
    /// <param name="xamlRootHelper">A <see cref="XamlRootHelper" /> instance</param>
    public MediaPlayerManager(ILastKnownPositionCache lastKnownPositionCache,
                              DispatcherQueueHelper dispatcherQueueHelper,
                              IFileCache fileCache,
                              IAnimeCache animeCache,
                              ISettingManager settingManager,
                              IMediaDriverFactory mediaDriverFactory,
                              IWatchManager watchManager, ILogger logger, IDialogs dialogs, XamlRootHelper xamlRootHelper)
    {
        _lastKnownPositionCache = lastKnownPositionCache;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _fileCache = fileCache;
        _animeCache = animeCache;
        _settingManager = settingManager;
        _mediaDriverFactory = mediaDriverFactory;
        _watchManager = watchManager;
        _dialogs = dialogs;
        _xamlRootHelper = xamlRootHelper;
        _logger = logger.ForContext<MediaPlayerManager>();

        Playlist = [];
        Playlist.CollectionChanged += PlaylistOnCollectionChanged;

        ExpectedCompletionTime = StaticStrings.EmptyTime;
        ExpectedDuration = StaticStrings.ZeroTime + "/" + StaticStrings.ZeroTime;
        EnableClear = true;
        EnablePlaylist = true;
        LoadCompletionPercentage();

        Timer t = new();
        t.Interval = 100;
        t.Elapsed += (_,
                      _) => UpdateProgress();
        t.Start();

        PlayTooltip = StaticStringMediaPlayback.Play;
        CurrentTitle = "";
    }

    /// <inheritdoc />
    public NorveRix.Models.MediaPlayback.InternalPlaylistItem? CurrentFile
    {
        get => _currentFile;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (object.Equals(_currentFile, value))
                return;
            _currentFile = value;
            mediaPlayerManager.OnPropertyChanged(nameof(CurrentFile));
        }
    }

    /// <inheritdoc />
    public string CurrentTitle
    {
        get => _currentTitle;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (string.Equals(_currentTitle, value, StringComparison.Ordinal))
                return;
            _currentTitle = value;
            mediaPlayerManager.OnPropertyChanged(nameof(CurrentTitle));
        }
    }

    /// <inheritdoc />
    public bool EnableClear
    {
        get => _enableClear;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_enableClear == value)
                return;
            _enableClear = value;
            mediaPlayerManager.OnPropertyChanged(nameof(EnableClear));
        }
    }

    /// <inheritdoc />
    public bool EnablePlaylist
    {
        get => _enablePlaylist;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_enablePlaylist == value)
                return;
            _enablePlaylist = value;
            mediaPlayerManager.OnPropertyChanged(nameof(EnablePlaylist));
        }
    }

    /// <inheritdoc />
    public bool EnablePlayPause
    {
        get => _enablePlayPause;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_enablePlayPause == value)
                return;
            _enablePlayPause = value;
            mediaPlayerManager.OnPropertyChanged(nameof(EnablePlayPause));
        }
    }

    /// <inheritdoc />
    public bool EnableStop
    {
        get => _enableStop;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_enableStop == value)
                return;
            _enableStop = value;
            mediaPlayerManager.OnPropertyChanged(nameof(EnableStop));
        }
    }

    /// <inheritdoc />
    public string ExpectedCompletionTime
    {
        get => _expectedCompletionTime;
        set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (string.Equals(_expectedCompletionTime, value, StringComparison.Ordinal))
                return;
            _expectedCompletionTime = value;
            mediaPlayerManager.OnPropertyChanged(nameof(ExpectedCompletionTime));
        }
    }

    /// <inheritdoc />
    public string ExpectedDuration
    {
        get => _expectedDuration;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (string.Equals(_expectedDuration, value, StringComparison.Ordinal))
                return;
            _expectedDuration = value;
            mediaPlayerManager.OnPropertyChanged(nameof(ExpectedDuration));
        }
    }

    /// <inheritdoc />
    public bool IsConnected
    {
        get => _isConnected;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_isConnected == value)
                return;
            _isConnected = value;
            mediaPlayerManager.OnPropertyChanged(nameof(IsConnected));
        }
    }

    /// <inheritdoc />
    public bool IsConnecting
    {
        get => _isConnecting;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_isConnecting == value)
                return;
            _isConnecting = value;
            mediaPlayerManager.OnPropertyChanged(nameof(IsConnecting));
        }
    }

    /// <inheritdoc />
    public int ItemsInPlaylist
    {
        get => _itemsInPlaylist;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (_itemsInPlaylist == value)
                return;
            _itemsInPlaylist = value;
            mediaPlayerManager.OnPropertyChanged(nameof(ItemsInPlaylist));
        }
    }

    /// <inheritdoc />
    public IMediaPlayerDriver? MediaPlayer
    {
        get => _mediaPlayer;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (object.Equals(_mediaPlayer, value))
                return;
            _mediaPlayer = value;
            mediaPlayerManager.OnPropertyChanged(nameof(MediaPlayer));
        }
    }

    /// <inheritdoc />
    public ObservableCollection<InternalPlaylistItem> Playlist { get; }

    /// <inheritdoc />
    public string PlayTooltip
    {
        get => _playTooltip;
        private set
        {
            MediaPlayerManager mediaPlayerManager = this;
            if (string.Equals(_playTooltip, value, StringComparison.Ordinal))
                return;
            _playTooltip = value;
            mediaPlayerManager.OnPropertyChanged(nameof(PlayTooltip));
        }
    }

    /// <inheritdoc />
    public event EventHandler? ConnectionChange;

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public async Task ClearPlaylistAsync()
    {
        if (!await _dialogs.ShowConfirmationDialog("Are you sure?", "Are you sure you want to clear the playlist?",
                                                    _xamlRootHelper.XamlRoot).ConfigureAwait(false))
        {
            return;
        }

        if (MediaPlayer is {SupportPlaylist: true})
        {
            await MediaPlayer.ClearPlaylistAsync().ConfigureAwait(false);
        }
        else
        {
            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
            {
                lock (_playlistLock)
                {
                    foreach (InternalPlaylistItem entry in Playlist)
                        _fileCache.EntryNoLongerUsed(entry.ProviderId);

                    Playlist.Clear();
                }
            });
        }
    }

    public async Task ConnectToMediaPlayerAsync(MediaPlayerDriverSettings driverSettings,
                                                bool disconnectIfConnected = false)
    {
        await _playerStartSemaphore.WaitAsync().ConfigureAwait(false);

        IsConnecting = true;
        EnablePlaylist = false;
        EnableClear = false;

        try
        {
            if (MediaPlayer == null)
            {
                await OpenMediaPlayerAndConnectAsync(driverSettings);
            }
            else
            {
                await ConnectToOpenMediaPlayerAsync(disconnectIfConnected);
            }
        }
        finally
        {
            IsConnecting = false;
            EnablePlaylist = true;
            EnableClear = true;
            _playerStartSemaphore.Release();
        }
    }

    public async Task<bool> InsertFileIntoThePlaylistAsync(int fileId,
                                                           int providerId,
                                                           string animeTitle,
                                                           string animeType,
                                                           int index,
                                                           bool pushToMediaPlayer = true)
    {
        _doNotReorder = true;
        _playlistUpdateLock = true;
        DomainUserFileModel? file = (await _fileCache.RetrieveEntryItemAsync(providerId).ConfigureAwait(false))?.Files.FirstOrDefault(x => x.Id == fileId);

        if (file == null)
        {
            _logger.Warning("Could not find file {FileId} for {AnimeId}", fileId, providerId);
            _doNotReorder = false;
            _playlistUpdateLock = false;
            return false;
        }

        if (Playlist.Any(x => x.AttachedFile == file))
        {
            _doNotReorder = false;
            _playlistUpdateLock = false;
            return false;
        }

        if (file.KnownFile == null)
        {
            _logger.Warning("File {FileId} does not have a known file entry", fileId);
            _doNotReorder = false;
            _playlistUpdateLock = false;
            return false;
        }

        DomainFileLastPosition? lastPosition = (await _lastKnownPositionCache
                                                       .GetLastKnownPositionByAnidbFileIdAsync(file.KnownFile.AnidbEpisodeId)
                                                       .ConfigureAwait(false))!;
        lastPosition ??= new DomainFileLastPosition
        {
            AnidbEpisodeId = file.KnownFile.AnidbEpisodeId,
            EpisodeNumber = file.KnownFile.EpisodeNumber,
            PositionInSeconds = 0,
            Provider = DataProviders.Anidb
        };

        await _addFileSemaphore.WaitAsync().ConfigureAwait(false);

        _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
        {
            lock (_playlistLock)
            {
                try
                {
                    InternalPlaylistItem entry = new(file, providerId, animeType)
                    {
                        EpisodeDisplayDetails = $"{animeTitle} {file.ProviderEpisodeNumber.ToString(CultureInfo.InvariantCulture)}",
                        LastLocation = lastPosition,
                        PlaybackProgress =
                            ((double) lastPosition.PositionInSeconds / file.KnownFile.FileDetails.FileLength) * 100,
                        TryResume = lastPosition.PositionInSeconds > 60
                    };
                    SetPlaybackStatus(entry);
                    Playlist.Insert(index, entry);

                    if (pushToMediaPlayer)
                        MediaPlayer?.InsertIntoPlaylistAsync(index, entry.AttachedFile?.FilePath ?? string.Empty);

                    IndexPlaylistEntries();
                }
                finally
                {
                    _addFileSemaphore.Release();
                }
            }
        });

        await _addFileSemaphore.WaitAsync().ConfigureAwait(false);

        try
        {
            await HandlePlaylistOrderingAsync().ConfigureAwait(false);
            _doNotReorder = false;
            _playlistUpdateLock = false;
            return true;
        }
        finally
        {
            _addFileSemaphore.Release();
        }
    }

    /// <inheritdoc />
    public async Task PlayFileFromPlaylistAsync(string filePath)
    {
        if (MediaPlayer != null)
            await MediaPlayer.PlayFileAsync(filePath).ConfigureAwait(false);
    }

    /// <inheritdoc />
    public async Task PlayPausePlaybackAsync(MediaPlayerDriverSettings? driverSettings,
                                             bool connectIfNotConnected)
    {
        if (MediaPlayer == null)
        {
            if (driverSettings == null || connectIfNotConnected == false)
                return;

            await ConnectToMediaPlayerAsync(driverSettings).ConfigureAwait(false);
            InternalPlaylistItem? file = Playlist.FirstOrDefault(x => !x.Watched);
            await Task.Delay(500).ConfigureAwait(false);

            if (!string.IsNullOrEmpty(file?.AttachedFile?.FilePath))
                await PlayFileFromPlaylistAsync(file.AttachedFile.FilePath).ConfigureAwait(false);
        }
        else
        {
            if (!MediaPlayer.IsPlaying && string.IsNullOrEmpty(MediaPlayer.CurrentFile) && !MediaPlayer.SupportPlaylist)
            {
                string? notWatched = Playlist.FirstOrDefault(x => !x.Watched)?.AttachedFile?.FilePath;

                if (!string.IsNullOrEmpty(notWatched))
                    await MediaPlayer.PlayFileAsync(notWatched).ConfigureAwait(false);
            }
            else
            {
                if (MediaPlayer is {IsPlaying: false} && (MediaPlayer.IsStopped || MediaPlayer.IsPaused))
                    await MediaPlayer.PlayAsync().ConfigureAwait(false);
                else
                    await MediaPlayer.PauseAsync().ConfigureAwait(false);
            }
        }
    }

    /// <inheritdoc />
    public async Task StopPlaybackAsync()
    {
        if (MediaPlayer != null &&
            (MediaPlayer.IsPlaying || MediaPlayer.IsPaused))
            await MediaPlayer.StopAsync().ConfigureAwait(false);
    }

    public void UpdateProgressPercentageValue(int newPercentage)
    {
        _completionPercentage = newPercentage;

        foreach (InternalPlaylistItem file in Playlist)
        {
            file.Watched = file.PlaybackProgress >= newPercentage;
            SetPlaybackStatus(file);
        }
    }

    private static bool CleanupPlaylistOrder(IReadOnlyList<InternalPlaylistItem> finalList)
    {
        bool updateRequired = false;

        foreach (var group in finalList.GroupBy(x => new {x.ProviderId, x.FileType}))
        {
            List<int> playlistLocations = group.Select(x => x.PlaylistLocation).ToList();
            List<InternalPlaylistItem> entries = group.ToList();
            List<InternalPlaylistItem> orderedEntries = entries.OrderBy(x => x.EpisodeNumber).ToList();
            int counter = 0;

            if (orderedEntries.SequenceEqual(entries))
                continue;

            foreach (var entry in orderedEntries)
            {
                if (entry.PlaylistLocation != playlistLocations[counter])
                {
                    entry.PlaylistLocation = playlistLocations[counter];
                    updateRequired = true;
                }

                counter++;
            }
        }

        return updateRequired;
    }

    /// <summary>
    ///     Connects to an already open <see cref="IMediaPlayerDriver" /> instance
    /// </summary>
    /// <param name="disconnectIfConnected">A <see cref="bool" /></param>
    private async Task ConnectToOpenMediaPlayerAsync(bool disconnectIfConnected)
    {
        if (MediaPlayer is {Connectable: true, IsConnected: false})
        {
            await MediaPlayer.ConnectAsync().ConfigureAwait(false);
            List<InternalPlaylistItem> orderedPlaylist;

            lock (_playlistLock)
            {
                orderedPlaylist = MediaPlayer.SupportArbitraryPlaylistStartLocation == false
                                      ? Playlist.Where(x => !x.Watched).ToList()
                                      : Playlist.ToList();
            }

            await MediaPlayer.AddFilesToPlaylistAsync(orderedPlaylist
                                                     .Where(x => x.AttachedFile != null)
                                                     .Select(x => x.AttachedFile!.FilePath).ToList()).ConfigureAwait(false);
        }
        else if (MediaPlayer is {IsConnected: true} && disconnectIfConnected)
            MediaPlayer.Disconnect();
    }

    private async Task<bool> DialogRequestOnDispatcher(string title,
                                                       string message)
    {
        await _requestSemaphore.WaitAsync().ConfigureAwait(false);

        bool result = false;
        _dispatcherQueueHelper.ExecuteOnDispatcherQueue(async () =>
        {
            try
            {
                result = await _dialogs.ShowConfirmationDialog(title, message, _xamlRootHelper.XamlRoot).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "An error occured while showing a dialog");
            }
            finally
            {
                _requestSemaphore.Release();
            }
        });

        try
        {
            await _requestSemaphore.WaitAsync().ConfigureAwait(false);
        }
        finally
        {
            _requestSemaphore.Release();
        }

        return result;
    }

    private InternalPlaylistItem? GetCurrentFile()
    {
        lock (_playlistLock)
        {
            return Playlist.FirstOrDefault(x => x.CurrentFile);
        }
    }

    private async Task HandleFileChangeAsync(string? file)
    {
        InternalPlaylistItem? curFile = GetCurrentFile();
        if (!string.IsNullOrEmpty(file))
        {
            if (curFile?.AttachedFile?.FilePath != file)
            {
                // Update all entries as not being played
                IEnumerable<InternalPlaylistItem> plItemsBeingPlayed;

                lock (_playlistLock)
                {
                    plItemsBeingPlayed = Playlist.Where(x => x.PlaybackStatus == WatchStatus.InProgress);
                }

                foreach (InternalPlaylistItem plItem in plItemsBeingPlayed)
                {
                    plItem.PlaybackStatus = WatchStatus.Unknown;
                }

                // Update playlist
                string folder = Path.GetDirectoryName(file)!;
                string filename = Path.GetFileName(file)!;

                if (curFile != null)
                    curFile.CurrentFile = false;

                InternalPlaylistItem? playlistEntry =
                    Playlist.FirstOrDefault(x => x.AttachedFile?.FilePath == file) ??
                    Playlist.FirstOrDefault(x => x.AttachedFile?.FilePath.RemoveIllegalCharacterForFileName() ==
                                                 file.RemoveIllegalCharacterForFileName());

                // If requested from external source
                if (playlistEntry == null)
                {
                    if (string.IsNullOrEmpty(folder))
                        return;

                    (FileCollection? collection, DomainUserFileModel? fileEntry) =
                        await _fileCache.GetFileByPathAsync(folder, filename).ConfigureAwait(false);

                    if (collection == null || fileEntry == null)
                    {
                        _logger.Warning("Could not find file {FilePath} in the database", Path.Combine(folder, filename));
                        return;
                    }

                    AnimeDisplayModel? anime = await _animeCache.RetrieveEntryItemAsync(collection.Id).ConfigureAwait(false);

                    if (anime == null)
                    {
                        _logger.Warning("Could not find anime {AnimeId} in the database", collection.Id);
                        return;
                    }

                    await InsertFileIntoThePlaylistAsync(fileEntry.Id, anime.Id,
                                                          anime.DomainAnime.Title, anime.DomainAnime.Type, Playlist.Count, false)
                       .ConfigureAwait(false);
                    _animeCache.EntryNoLongerUsed(anime.Id);
                    _fileCache.EntryNoLongerUsed(collection.Id);
                }
                else
                {
                    playlistEntry.CurrentFile = true;
                    playlistEntry.PlaybackStatus = WatchStatus.InProgress;
                }

                _logger.Information("Switched file to {FilePath}", file);
                _markedAsWatched = false;
            }
        }

        InternalPlaylistItem? newFile = GetCurrentFile();
        CurrentTitle = newFile?.AttachedFile?.Filename ?? string.Empty;
        CurrentFile = newFile;
    }

    private async Task HandlePlaybackAsync()
    {
        if (MediaPlayer?.IsPlaying != true)
            return;

        int currentFileRetries = 0;
        InternalPlaylistItem? currentFile;

        do
        {
            currentFile = GetCurrentFile();
            currentFileRetries++;

            if (currentFile == null)
                await Task.Delay(100).ConfigureAwait(false);

        } while (currentFileRetries <= 10 && currentFile == null);

        double playerPosition = MediaPlayer?.PlaybackPosition.TotalSeconds ?? 0;

        if (MediaPlayer != null && currentFile is {TryResume: true})
        {
            if (currentFile.LastLocation is {PositionInSeconds: > 10} &&
                (currentFile.LastLocation.PositionInSeconds > playerPosition + 10 ||
                 currentFile.LastLocation.PositionInSeconds <= playerPosition - 10))
            {
                _logger.Verbose("Querying user about playback resume as the file has a playback location of {PlaybackPosition}s and the player has one of {PlayerPosition}s",
                                currentFile.LastLocation.PositionInSeconds, playerPosition);
                currentFile.TryResume = false;
                TimeSpan lastPlaybackTime = TimeSpan.FromSeconds(currentFile.LastLocation!.PositionInSeconds);

                await MediaPlayer.PauseAsync().ConfigureAwait(false);
                bool resume =
                    await DialogRequestOnDispatcher("Resume Playback?",
                                                    $"Do you want to resume playback from {lastPlaybackTime:hh\\:mm\\:ss}?");
                currentFile.TryResume = false;

                if (resume)
                {
                    await MediaPlayer.SeekAsync(lastPlaybackTime).ConfigureAwait(false);
                }
                else
                {
                    currentFile.LastLocation.PositionInSeconds = 0;
                }

                await MediaPlayer.PlayAsync().ConfigureAwait(false);
            }
        }

        if (currentFile != null)
            currentFile.TryResume = false;

        EnableStop = true;
        EnablePlayPause = true;
        PlayTooltip = StaticStringMediaPlayback.Pause;
    }

    private async Task HandlePlaylistChangeAsync()
    {
        if (_playlistUpdateLock || MediaPlayer == null)
            return;

        try
        {
            await _playlistSemaphore.WaitAsync().ConfigureAwait(false);
            _playlistUpdateLock = true;

            List<InternalPlaylistItem> tmpList = [];
            int counter = 0;
            List<MediaPlayerPlaylistObject> mediaPlayerPlaylist = MediaPlayer.Playlist.ToList();

            if (mediaPlayerPlaylist.Select(x => x.FilePath)
                                   .SequenceEqual(Playlist.Select(x => x.AttachedFile?.FilePath)))
            {
                _logger.Debug("Internal and media player playlist match, doing nothing");
                return;
            }

            foreach (string filePath in mediaPlayerPlaylist.Select(x => x.FilePath))
            {
                try
                {
                    if (tmpList.Exists(x => x.AttachedFile?.FilePath == filePath))
                    {
                        _logger.Warning("Cannot add the same file to the playlist twice, {FilePath}", filePath);
                        continue;
                    }

                    InternalPlaylistItem? file = Playlist.FirstOrDefault(x => x.AttachedFile?.FilePath == filePath);

                    if (file != null)
                    {
                        file.PlaylistLocation = counter;
                        file.WasAltered = true;
                        tmpList.Add(file);
                    }
                    else
                    {
                        string? folder = Path.GetDirectoryName(filePath);
                        string filename = Path.GetFileName(filePath);

                        if (string.IsNullOrEmpty(folder))
                            continue;

                        (FileCollection? collection, DomainUserFileModel? fileEntry) =
                            await _fileCache.GetFileByPathAsync(folder, filename).ConfigureAwait(false);

                        if (collection == null || fileEntry == null)
                        {
                            _logger.Warning("Could not find file {FilePath} in the database", filePath);
                            continue;
                        }

                        AnimeDisplayModel? anime = await _animeCache.RetrieveEntryItemAsync(collection.Id).ConfigureAwait(false);

                        if (anime == null)
                        {
                            _logger.Warning("Could not find anime {AnimeId} in the database", collection.Id);
                            continue;
                        }

                        await InsertFileIntoThePlaylistAsync(fileEntry.Id, anime.Id,
                                                              anime.DomainAnime.Title, anime.DomainAnime.Type, counter, false)
                           .ConfigureAwait(false);
                        _animeCache.EntryNoLongerUsed(anime.Id);
                        _fileCache.EntryNoLongerUsed(collection.Id);

                        InternalPlaylistItem entry =
                            Playlist.First(x => x.AttachedFile?.FilePath == filePath);
                        tmpList.Add(entry);
                    }

                    counter++;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "An error occured while loading playlist file details");
                }
            }

            tmpList.Sort();
            _logger.Debug("TmpList contains {FilesToPlay} files", tmpList.Count);
            try
            {
                await _playlistChangeSemaphore.WaitAsync().ConfigureAwait(false);
                _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
                {
                    try
                    {
                        Playlist.Clear();

                        foreach (InternalPlaylistItem file in tmpList)
                        {
                            file.WasAltered = false;
                            Playlist.Add(file);
                            _logger.Information("Added {FilePath} to the playlist", file.AttachedFile?.FilePath);
                        }
                    }
                    finally
                    {
                        _playlistChangeSemaphore.Release();
                    }
                });
                await _playlistChangeSemaphore.WaitAsync().ConfigureAwait(false);
            }
            finally
            {
                _playlistChangeSemaphore.Release();
            }
        }
        finally
        {
            _playlistUpdateLock = false;
            _playlistSemaphore.Release();
        }
    }

    private async Task HandlePlaylistOrderingAsync()
    {
        try
        {
            await _playlistOrderLock.WaitAsync().ConfigureAwait(false);
            EnablePlaylist = false;
            List<int> originalOrder;
            List<InternalPlaylistItem> listToSort;

            lock (_playlistLock)
            {
                originalOrder = Playlist.Select(x => x.PlaylistLocation).ToList();
                listToSort = Playlist.ToList();
            }

            if (!CleanupPlaylistOrder(listToSort))
                return;

            try
            {
                await _insertSemaphore.WaitAsync().ConfigureAwait(false);
                _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
                {
                    try
                    {
                        lock (_playlistLock)
                        {
                            Playlist.Sort(x => x.PlaylistLocation);
                        }
                    }
                    finally
                    {
                        _insertSemaphore.Release();
                    }
                });
                await _insertSemaphore.WaitAsync().ConfigureAwait(false);
            }
            finally
            {
                _insertSemaphore.Release();
            }

            if (MediaPlayer != null)
            {
                List<InternalPlaylistItem> entriesToRemove = listToSort.Where((x,
                                                                               y) => x.PlaylistLocation != originalOrder[y])
                                                                       .OrderByDescending(x => x.PlaylistLocation)
                                                                       .ToList();
                List<InternalPlaylistItem> entriesToAdd = listToSort.Where((x,
                                                                            y) => x.PlaylistLocation != originalOrder[y])
                                                                    .OrderBy(x => x.PlaylistLocation)
                                                                    .ToList();

                if (entriesToRemove.Count == 0)
                    return;

                foreach (InternalPlaylistItem file in entriesToRemove)
                {
                    await MediaPlayer.RemoveFileFromPlaylistAsync(file.AttachedFile?.FilePath ?? string.Empty).ConfigureAwait(false);
                    await Task.Delay(100).ConfigureAwait(false);
                }

                foreach (InternalPlaylistItem file in entriesToAdd)
                {
                    await MediaPlayer.InsertIntoPlaylistAsync(file.PlaylistLocation, file.AttachedFile?.FilePath ?? string.Empty)
                                     .ConfigureAwait(false);
                    await Task.Delay(100).ConfigureAwait(false);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while rearranging the playlist");
        }
        finally
        {
            EnablePlaylist = true;
            EnableClear = true;
            _playlistOrderLock.Release();
        }
    }

    private void IndexPlaylistEntries()
    {
        int index = 0;

        lock (_playlistLock)
        {
            foreach (InternalPlaylistItem item in Playlist)
            {
                item.PlaylistLocation = index;
                index++;
            }
        }
    }

    private void LoadCompletionPercentage()
    {
        SharedPlaybackOptions? settings =
            _settingManager.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName);
        _completionPercentage = settings?.WatchThreshold ?? 97;
    }

    private void ManagePause()
    {
        if (MediaPlayer?.IsPaused != true)
            return;

        EnableStop = true;
        EnablePlayPause = true;
        PlayTooltip = StaticStringMediaPlayback.Play;
        PersistLastPlaybackPositionAsync();
    }

    private async Task ManageProgressAsync()
    {
        InternalPlaylistItem? currentFile = GetCurrentFile();

        if (MediaPlayer?.Progress >= _completionPercentage && !_markedAsWatched && currentFile != null)
        {
            _markedAsWatched = true;
            int epNo = currentFile.AttachedFile?.ProviderEpisodeNumber ?? 0;
            int animeId = currentFile.ProviderId;
            string? file = currentFile.AttachedFile?.FilePath;

            if (animeId == 0 || epNo == 0 || string.IsNullOrEmpty(file))
            {
                _logger.Warning("Cannot mark an unknown anime or episode as watched");
                return;
            }

            try
            {
                await _watchSemaphore.WaitAsync().ConfigureAwait(false);

                if (currentFile.Watched)
                    return;

                _logger.Information("Marking file {FilePath} as watched", file);
                await MediaPlayer.DisplayMessageAsync("Marked as Watched").ConfigureAwait(false);
                currentFile.Watched = true;
                currentFile.PlaybackStatus = WatchStatus.Collected;
                await _watchManager.MarkEpisodeAsWatchedAsync(currentFile.ProviderId, currentFile.EpisodeNumber)
                                   .ConfigureAwait(false);
            }
            finally
            {
                _watchSemaphore.Release();
            }
        }
    }

    private async Task ManageStopAsync()
    {
        if (MediaPlayer?.IsStopped != true)
            return;

        EnableStop = false;
        EnablePlayPause = true;
        PlayTooltip = StaticStringMediaPlayback.Play;
        await PersistLastPlaybackPositionAsync().ConfigureAwait(false);
    }

    private async void MediaPlayerOnClosedAsync(object? sender,
                                                EventArgs e)
    {
        try
        {
            await _mediaPlayerSemaphore.WaitAsync().ConfigureAwait(false);

            if (MediaPlayer == null)
                return;

            InternalPlaylistItem? file = GetCurrentFile();

            if (file != null)
            {
                file.TryResume = true;
                file.LastLocation = new DomainFileLastPosition
                {
                    Id = file.LastLocation.Id,
                    AnidbEpisodeId = file.AttachedFile?.KnownFile?.AnidbEpisodeId ?? 0,
                    EpisodeNumber = file.AttachedFile?.KnownFile?.EpisodeNumber ?? 0,
                    PositionInSeconds = file.LastLocation.PositionInSeconds,
                    Provider = DataProviders.Anidb,
                    LastUpdate = DateTime.Now
                };

                await _lastKnownPositionCache.SaveReadmodelAsync(file.LastLocation).ConfigureAwait(false);
            }

            MediaPlayer.Closed -= MediaPlayerOnClosedAsync;
            MediaPlayer.PropertyChanged -= MediaPlayerOnPropertyChanged;
            MediaPlayer.Dispose();
            MediaPlayer = null;
            IsConnected = false;
            CurrentTitle = string.Empty;
            CurrentFile = null;
            EnableStop = false;
            EnablePlayPause = ItemsInPlaylist > 0;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while closing the media player");
        }
        finally
        {
            _mediaPlayerSemaphore.Release();
        }
    }

    private void MediaPlayerOnPropertyChanged(object? sender,
                                              PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(IMediaPlayerDriver.IsPlaying):
                Task.Run(HandlePlaybackAsync);
                break;
            case nameof(IMediaPlayerDriver.IsStopped):
                Task.Run(ManageStopAsync);
                break;
            case nameof(IMediaPlayerDriver.IsPaused):
                Task.Run(ManagePause);
                break;
            case nameof(IMediaPlayerDriver.Progress):
                Task.Run(ManageProgressAsync);
                break;
            case nameof(IMediaPlayerDriver.CurrentFile):
                Task.Run(() => HandleFileChangeAsync(MediaPlayer?.CurrentFile));
                break;
            case nameof(IMediaPlayerDriver.IsConnected):
                IsConnected = MediaPlayer?.IsConnected ?? false;
                ConnectionChange?.Invoke(this, EventArgs.Empty);

                if (IsConnected == false)
                {
                    CurrentTitle = string.Empty;
                    CurrentFile = null;
                    MediaPlayerOnClosedAsync(this, EventArgs.Empty);
                    EnablePlayPause = ItemsInPlaylist > 0;
                }

                break;
            case nameof(IMediaPlayerDriver.Playlist):
                Task.Run(HandlePlaylistChangeAsync);
                break;
            default:
                _logger.Debug("The property {PropertyName} is not handled for the MediaPlayer driver", e.PropertyName);
                break;
        }
    }

    /// <summary>
    ///     Opens an <see cref="IMediaPlayerDriver" /> instance and connects to it
    /// </summary>
    /// <param name="driverSettings">A <see cref="MediaPlayerDriverSettings" /> instance</param>
    private async Task OpenMediaPlayerAndConnectAsync(MediaPlayerDriverSettings driverSettings)
    {
        if (await OpenMediaPlayerAsync(driverSettings).ConfigureAwait(false))
        {
            List<InternalPlaylistItem> orderedPlaylist;

            lock (_playlistLock)
            {
                orderedPlaylist = MediaPlayer?.SupportArbitraryPlaylistStartLocation == false
                                      ? Playlist.Where(x => !x.Watched).ToList()
                                      : Playlist.ToList();
            }

            MediaPlayer?.AddFilesToPlaylistAsync(orderedPlaylist.Where(x => x.AttachedFile != null)
                                                     .Select(x => x.AttachedFile!.FilePath).ToList()).ConfigureAwait(false);
        }
        else if (MediaPlayer != null)
        {
            MediaPlayer.Closed -= MediaPlayerOnClosedAsync;
            MediaPlayer.PropertyChanged -= MediaPlayerOnPropertyChanged;
            MediaPlayer.Dispose();
            MediaPlayer = null;
        }
    }

    /// <summary>
    ///     Opens a media player
    /// </summary>
    /// <param name="driverSettings">A <see cref="MediaPlayerDriverSettings" /> instance</param>
    /// <returns></returns>
    private async Task<bool> OpenMediaPlayerAsync(MediaPlayerDriverSettings driverSettings)
    {
        try
        {
            await _playerStartupLock.WaitAsync().ConfigureAwait(false);

            if (driverSettings.DriverId == null)
                return false;

            MediaPlayer = _mediaDriverFactory.Create(driverSettings.DriverId.Value);

            bool result = await (MediaPlayer?.OpenMediaPlayer(driverSettings) ?? Task.FromResult(false)).ConfigureAwait(false);

            if (result && MediaPlayer != null)
            {
                MediaPlayer.PropertyChanged += MediaPlayerOnPropertyChanged;
                MediaPlayer.Closed += MediaPlayerOnClosedAsync;
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while trying to open the media player");
            return false;
        }
        finally
        {
            _playerStartupLock.Release();
        }
    }

    private async Task PersistLastPlaybackPositionAsync()
    {
        InternalPlaylistItem? file = GetCurrentFile();

        if (file == null || file.TryResume)
            return;

        // Force update the database
        file.LastLocation = new DomainFileLastPosition
        {
            Id = file.LastLocation.Id,
            AnidbEpisodeId = file.AttachedFile?.KnownFile?.AnidbEpisodeId ?? 0,
            EpisodeNumber = file.AttachedFile?.KnownFile?.EpisodeNumber ?? 0,
            PositionInSeconds = file.LastLocation.PositionInSeconds,
            Provider = DataProviders.Anidb,
            LastUpdate = DateTime.Now
        };
        await _lastKnownPositionCache.SaveReadmodelAsync(file.LastLocation).ConfigureAwait(false);
    }

    private async void PlaylistEntryOnPlaybackRequest(object? sender,
                                                      string filePath)
    {
        try
        {
            await PlayFileFromPlaylistAsync(filePath).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while trying to play a file from the playlist");
        }
    }

    private async void PlaylistEntryOnRemovalRequest(object? sender,
                                                     EventArgs e)
    {
        try
        {
            if (sender is not InternalPlaylistItem item)
                return;

            EnablePlaylist = false;
            EnableClear = false;

            lock (_playlistLock)
            {
                Playlist.Remove(item);
            }

            if (MediaPlayer != null && item.AttachedFile != null)
            {
                await MediaPlayer.RemoveFileFromPlaylistAsync(item.AttachedFile.FilePath).ConfigureAwait(true);
            }

            _fileCache.EntryNoLongerUsed(item.ProviderId);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while trying to remove an item from the playlist");
        }
        finally
        {
            EnablePlaylist = true;
            EnableClear = true;
        }
    }

    private void PlaylistOnCollectionChanged(object? sender,
                                             NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            e.NewItems?.Cast<InternalPlaylistItem>().ToList().ForEach(x =>
            {
                x.RequestPlayback -= PlaylistEntryOnPlaybackRequest;
                x.RequestDelete -= PlaylistEntryOnRemovalRequest;
                x.RequestPlayback += PlaylistEntryOnPlaybackRequest;
                x.RequestDelete += PlaylistEntryOnRemovalRequest;
            });

            if (_doNotReorder == false && Playlist.GroupBy(x => new {x.ProviderId, x.FileType})
                                                  .Any(g => !g.OrderBy(x => x.EpisodeNumber).SequenceEqual(g)))
            {
                EnablePlaylist = false;
                EnableClear = false;
                Task.Run(HandlePlaylistOrderingAsync);
            }
        }

        if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset)
        {
            e.OldItems?.Cast<InternalPlaylistItem>().ToList().ForEach(x =>
            {
                x.RequestPlayback -= PlaylistEntryOnPlaybackRequest;
                x.RequestDelete -= PlaylistEntryOnRemovalRequest;
            });
        }

        ItemsInPlaylist = Playlist.Count;
        _totalDuration =
            TimeSpan.FromSeconds(Playlist.Sum(x => x.AttachedFile?.KnownFile?.FileDetails.FileLength ?? 0));
        EnablePlayPause = ItemsInPlaylist > 0;
    }

    private void SetPlaybackStatus(InternalPlaylistItem item)
    {
        if (item.PlaybackProgress <= 0)
        {
            item.PlaybackStatus = WatchStatus.NotCollected;
        }
        else
        {
            item.PlaybackStatus = item.PlaybackProgress > _completionPercentage ? WatchStatus.Collected : WatchStatus.Unknown;
        }
    }

    private void UpdateProgress()
    {
        InternalPlaylistItem? currentFile = GetCurrentFile();

        if (currentFile != null && currentFile.TryResume == false)
        {
            double position = MediaPlayer?.PlaybackPosition.TotalSeconds ?? 0;
            int fileLength = currentFile.AttachedFile?.KnownFile?.FileDetails.FileLength ?? 0;

            if ((long)position != 0 && (long)position != currentFile.LastLocation.PositionInSeconds)
            {
                currentFile.PlaybackProgress = fileLength == 0 ? 0 : (position / fileLength) * 100;
                currentFile.LastLocation.PositionInSeconds = (long)position;
            }
        }

        TimeSpan watchedTime;

        lock (_playlistLock)
        {
            watchedTime = TimeSpan.FromSeconds(Playlist.Where(x => !x.CurrentFile)
                                                       .Sum(x => x.LastLocation.PositionInSeconds));
        }

        TimeSpan currentFilePlayback = Playlist.Count != 0 ? MediaPlayer?.PlaybackPosition ?? TimeSpan.Zero : TimeSpan.Zero;

        ExpectedDuration = $"{watchedTime + currentFilePlayback:hh\\:mm\\:ss}/{_totalDuration}";
        ExpectedCompletionTime = ItemsInPlaylist < 1
                                     ? StaticStrings.EmptyTime
                                     : DateTime.Now.Add(_totalDuration - watchedTime - currentFilePlayback).ToString("HH:mm");
    }

    [GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
    [DebuggerNonUserCode]
    private void RaisePropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
        if (propertyChanged == null)
            return;
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private void OnPropertyChanged(string propertyName)
    {
        Action action = OnPropertyChanged;
        PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName);

        void OnPropertyChanged() => this.RaisePropertyChanged(propertyName);
    }
}
