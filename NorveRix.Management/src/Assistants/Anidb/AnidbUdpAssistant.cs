using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.ApiRequests.Payloads;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.SettingPersistence;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.Anidb;

/// <summary>
/// Talks to the AniDB UDP API one packet at a time: AUTH gives the session key that every later command carries as
/// "s=", and a reply is a 3-digit code, its text and, for some commands, a data line. Packets are kept
/// <see cref="RequestWaitTimeInMilliseconds" /> apart; when AniDB is busy or does not answer, the gap doubles up to
/// <see cref="AnidbSettings.TotalWaitTime" />, which also bounds how long one request is retried. The session is
/// logged out once no command was sent for <see cref="AnidbSettings.LogoutWaitTime" />.
/// </summary>
[AutomaticContainerRegistration(typeof(IAnidbUdpAssistant), ServiceReuse.Singleton)]
public sealed class AnidbUdpAssistant : IAnidbUdpAssistant
{
    private readonly IEncryptionAssistant _encryptionAssistant;
    private readonly IFileCache _fileCache;
    private readonly ILogger _logger;
    private readonly Timer _logoutTimer;
    /// <summary>
    /// One request and its reply at a time, so a reply is never read by another request.
    /// </summary>
    private readonly SemaphoreSlim _requestLock = new(1);
    private readonly ISettingManager _settingManager;
    /// <summary>
    /// Set by a LOGIN FAILED reply; no login is tried again until new credentials are set up.
    /// </summary>
    private bool _credentialsRejected;
    private DateTime _lastRequestTime = DateTime.MinValue;
    private AnidbSecureOptions? _options;
    private UdpClient? _udpClient;

    public AnidbUdpAssistant(ILogger logger, ISettingManager settingManager, IEncryptionAssistant encryptionAssistant,
        IFileCache fileCache)
    {
        _logger = logger.ForContext<AnidbUdpAssistant>();
        _settingManager = settingManager;
        _encryptionAssistant = encryptionAssistant;
        _fileCache = fileCache;
        _logoutTimer = new Timer(_ => _ = LogoutAsync(), null, Timeout.Infinite, Timeout.Infinite);
        RequestWaitTimeInMilliseconds = (int)AnidbSettings.DefaultWaitTime.TotalMilliseconds;
    }

    public event EventHandler<PushbackRequest>? AddFileToListRequest;

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool AttemptingLogin { get; set; }

    /// <summary>
    /// Set when AniDB refuses this client (banned, or its version is no longer accepted); nothing more is sent.
    /// </summary>
    public bool CriticalError { get; private set; }

    public bool IsConnected { get; private set; }

    public bool IsLoggedIn { get; private set; }

    public int RequestWaitTimeInMilliseconds { get; set; }

    public bool WaitingForResponse { get; private set; }

    public async Task<bool> AddToMyListAsync(IApiPayload payload)
    {
        if (payload is not AnidbFileAddPayload addPayload)
        {
            throw new InvalidOperationException("Payload is not compatible with adding a file to the AniDB list");
        }

        var viewDate = addPayload.WatchDate is null ? 0 : new DateTimeOffset(addPayload.WatchDate.Value).ToUnixTimeSeconds();
        var response = await ExecuteCommandAsync(AnidbUdpCommands.AddToList(addPayload.Size, addPayload.Ed2K, addPayload.Edit,
            addPayload.State, addPayload.Watched, viewDate)).ConfigureAwait(false);

        // An added entry answers with its list id, a file already listed with its list entry, whose first field is
        // the list id; an edited entry answers with the number of entries edited.
        if (response.Code is AnidbUdpReturnCode.MylistEntryAdded or AnidbUdpReturnCode.FileAlreadyInMylist)
        {
            if (int.TryParse(GetDataLine(response).Split('|')[0], out var listId))
            {
                await _fileCache.AddMyListIdToEpisodeFileAsync(addPayload.Ed2K, addPayload.Size, listId).ConfigureAwait(false);
            }

            return true;
        }

        if (response.Code == AnidbUdpReturnCode.MylistEntryEdited)
        {
            return true;
        }

        addPayload.ErrorDetails = response.Message;
        return false;
    }

    public AnidbSecureOptions GetAnidbOptions()
    {
        if (_options is null)
        {
            _options = _settingManager.LoadComputerSpecificSetting<AnidbSecureOptions>(AnidbSecureOptions.SettingName)
                       ?? new AnidbSecureOptions();
            // A session key kept from an earlier run is used until AniDB says it is no longer valid.
            IsLoggedIn = !string.IsNullOrEmpty(_options.SessionKey);
        }

        return _options;
    }

    public async Task<bool> LoginAsync()
    {
        var options = GetAnidbOptions();
        if (CriticalError || _credentialsRejected || !options.CredentialsProvided)
        {
            return false;
        }

        AttemptingLogin = true;
        try
        {
            var password = _encryptionAssistant.DecryptUserData(options.Password);
            var response = await SendRequestAsync(AnidbUdpCommands.AuthUser(options.Username, password), false)
                .ConfigureAwait(false);
            if (response.Code is AnidbUdpReturnCode.LoginAccepted or AnidbUdpReturnCode.LoginAcceptedNewVersion)
            {
                // "200 {session} LOGIN ACCEPTED": the session key is the first word after the code.
                options.SessionKey = response.Message.Split(' ')[0];
                IsLoggedIn = true;
                await SaveOptionsAsync().ConfigureAwait(false);
                return true;
            }

            _credentialsRejected = response.Code == AnidbUdpReturnCode.LoginFailed;
            _logger.Warning("AniDB login failed with {Code} - {Message}", response.Code, response.Message);
            return false;
        }
        finally
        {
            AttemptingLogin = false;
        }
    }

    public async Task LogoutAsync()
    {
        _logoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
        var options = GetAnidbOptions();
        if (!IsLoggedIn)
        {
            return;
        }

        var response = await SendRequestAsync($"LOGOUT s={options.SessionKey}", false).ConfigureAwait(false);
        if (response.Code != AnidbUdpReturnCode.LoggedOut)
        {
            _logger.Debug("AniDB logout answered {Code} - {Message}", response.Code, response.Message);
        }

        // The session is dropped whatever the answer: an unknown session is as good as a closed one.
        options.SessionKey = string.Empty;
        IsLoggedIn = false;
        await SaveOptionsAsync().ConfigureAwait(false);
    }

    public async Task<bool> PermaVoteForShowAsync(IApiPayload payload)
    {
        if (payload is not AnidbVotePayload votePayload)
        {
            throw new InvalidOperationException("Payload is not compatible with voting on AniDB");
        }

        var response = await ExecuteCommandAsync(AnidbUdpCommands.Vote(AnidbVoteType.Anime, votePayload.EntryId, votePayload.Vote))
            .ConfigureAwait(false);
        if (!response.IsSuccess)
        {
            votePayload.ErrorDetails = response.Message;
        }

        return response.IsSuccess;
    }

    public async Task<bool> RetrieveFileDetailsAsync(IApiPayload payload)
    {
        if (payload is not AnidbFileRetrievalPayload filePayload)
        {
            throw new InvalidOperationException("Payload is not compatible with retrieving file details from AniDB");
        }

        var response = await ExecuteCommandAsync(AnidbUdpCommands.FileDetails(filePayload.Size, filePayload.Ed2K))
            .ConfigureAwait(false);
        if (response.Code == AnidbUdpReturnCode.NoSuchFile)
        {
            filePayload.ErrorDetails = StaticStringsAnidb.FileNotOnAnidb;
            return false;
        }

        if (response.Code != AnidbUdpReturnCode.File)
        {
            filePayload.ErrorDetails = response.Message;
            return false;
        }

        // The data line starts with the file id and the anime id; the other fields follow the file and anime masks.
        var fileDetails = GetDataLine(response).Split('|');
        filePayload.Episode = await _fileCache.ConvertAndSaveAnidbEpisodeAsync(int.Parse(fileDetails[1]), fileDetails)
            .ConfigureAwait(false);

        var file = filePayload.Episode.Files.Find(x => x.Ed2K.Equals(filePayload.Ed2K, StringComparison.OrdinalIgnoreCase));
        if (GetAnidbOptions().AddToList && file is { MyListId: null })
        {
            AddFileToListRequest?.Invoke(this,
                new PushbackRequest(filePayload.Ed2K, filePayload.Size, AnidbUdpFileState.Normal, TicketPriority.Background));
        }

        return true;
    }

    public async Task SaveConfigurationAsync(bool addFiles, bool syncFiles)
    {
        var options = GetAnidbOptions();
        options.AddToList = addFiles;
        options.SyncFiles = syncFiles;
        await SaveOptionsAsync().ConfigureAwait(false);
    }

    public async Task SetupAvDumpCredentialsAsync(string username, string password, bool generateAvDump)
    {
        var options = GetAnidbOptions();
        options.AvDumpUsername = username;
        options.AvDumpPassword = _encryptionAssistant.EncryptUserData(password);
        options.GenerateAvDump = generateAvDump;
        await SaveOptionsAsync().ConfigureAwait(false);
    }

    public void SetupConnection()
    {
        try
        {
            _udpClient?.Dispose();
            _udpClient = new UdpClient(AnidbSettings.LocalPort);
            _udpClient.Connect(AnidbSettings.AnidbServer, AnidbSettings.AnidbPort);
            IsConnected = true;
        }
        catch (SocketException e)
        {
            _logger.Error(e, "Could not set up the connection to AniDB at {Server}:{Port} from local port {LocalPort}",
                AnidbSettings.AnidbServer, AnidbSettings.AnidbPort, AnidbSettings.LocalPort);
            IsConnected = false;
        }
    }

    public async Task SetupCredentialsAsync(string username, string password)
    {
        // A session belongs to the account that opened it.
        await LogoutAsync().ConfigureAwait(false);
        var options = GetAnidbOptions();
        options.Username = username;
        options.Password = _encryptionAssistant.EncryptUserData(password);
        options.CredentialsProvided = !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password);
        _credentialsRejected = false;
        await SaveOptionsAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// The data line that follows the reply's first line, or an empty string.
    /// </summary>
    private static string GetDataLine(ApiResponse response)
    {
        var lines = response.Message.Split('\n', 2);
        return lines.Length > 1 ? lines[1].TrimEnd('\n') : string.Empty;
    }

    /// <summary>
    /// "CODE text", then the data lines.
    /// </summary>
    private static ApiResponse ParseReply(string reply)
    {
        var code = reply.Length >= 3 && int.TryParse(reply.AsSpan(0, 3), out var parsed) ? parsed : 0;
        return new ApiResponse
        {
            Code = (AnidbUdpReturnCode)code,
            Message = reply.Length > 4 ? reply[4..] : string.Empty,
            IsSuccess = code is >= 200 and < 300
        };
    }

    /// <summary>
    /// Sends a command that needs a session, logging in first where there is none and once more when AniDB no longer
    /// knows the session.
    /// </summary>
    private async Task<ApiResponse> ExecuteCommandAsync(string command)
    {
        _logoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
        try
        {
            if (!IsLoggedIn && !await LoginAsync().ConfigureAwait(false))
            {
                return new ApiResponse { Code = AnidbUdpReturnCode.LoginFirst, Message = "Could not log in to AniDB" };
            }

            var response = await SendRequestAsync($"{command}&s={GetAnidbOptions().SessionKey}", true).ConfigureAwait(false);
            if (response.Code is AnidbUdpReturnCode.LoginFirst or AnidbUdpReturnCode.InvalidSession)
            {
                IsLoggedIn = false;
                if (await LoginAsync().ConfigureAwait(false))
                {
                    response = await SendRequestAsync($"{command}&s={GetAnidbOptions().SessionKey}", true).ConfigureAwait(false);
                }
            }

            return response;
        }
        finally
        {
            if (IsLoggedIn)
            {
                _logoutTimer.Change(AnidbSettings.LogoutWaitTime, Timeout.InfiniteTimeSpan);
            }
        }
    }

    private async Task SaveOptionsAsync()
    {
        var setting = new DomainSettingModel(AnidbSecureOptions.SettingName);
        setting.SetValue(GetAnidbOptions());
        await _settingManager.SaveComputerSpecificSettingAsync(setting).ConfigureAwait(false);
    }

    /// <summary>
    /// Sends one packet and reads its reply, keeping the gap between packets. Server busy, a timeout and no reply at
    /// all are retried with a doubled gap until <see cref="AnidbSettings.TotalWaitTime" /> has passed.
    /// </summary>
    private async Task<ApiResponse> SendRequestAsync(string request, bool logRequest)
    {
        await _requestLock.WaitAsync().ConfigureAwait(false);
        try
        {
            if (CriticalError)
            {
                return new ApiResponse { Code = AnidbUdpReturnCode.Banned, Message = "AniDB no longer accepts requests from this client" };
            }

            if (!IsConnected)
            {
                SetupConnection();
            }

            if (_udpClient is null || !IsConnected)
            {
                return new ApiResponse { Code = AnidbUdpReturnCode.Timeout, Message = "No connection to AniDB could be set up" };
            }

            if (logRequest)
            {
                _logger.Verbose("Sending {Request} to AniDB", request);
            }

            var started = DateTime.Now;
            var gap = TimeSpan.FromMilliseconds(RequestWaitTimeInMilliseconds);
            var packet = Encoding.UTF8.GetBytes(request);
            while (true)
            {
                var sinceLastRequest = DateTime.Now - _lastRequestTime;
                if (sinceLastRequest < gap)
                {
                    await Task.Delay(gap - sinceLastRequest).ConfigureAwait(false);
                }

                // A reply that came in after its request gave up belongs to no one now.
                while (_udpClient.Available > 0)
                {
                    IPEndPoint? remote = null;
                    _udpClient.Receive(ref remote);
                }

                await _udpClient.SendAsync(packet).ConfigureAwait(false);
                _lastRequestTime = DateTime.Now;
                var reply = await ReceiveReplyAsync(_udpClient).ConfigureAwait(false);
                if (reply is { Code: AnidbUdpReturnCode.ClientVersionOutdated or AnidbUdpReturnCode.ClientBanned or AnidbUdpReturnCode.Banned })
                {
                    _logger.Error("AniDB refused this client: {Code} - {Message}", reply.Value.Code, reply.Value.Message);
                    CriticalError = true;
                    return reply.Value;
                }

                if (reply is not null && reply.Value.Code is not (AnidbUdpReturnCode.ServerBusy or AnidbUdpReturnCode.Timeout
                        or AnidbUdpReturnCode.OutOfService))
                {
                    return reply.Value;
                }

                gap = TimeSpan.FromTicks(Math.Min(gap.Ticks * 2, AnidbSettings.TotalWaitTime.Ticks));
                if (DateTime.Now - started + gap > AnidbSettings.TotalWaitTime)
                {
                    return reply ?? new ApiResponse { Code = AnidbUdpReturnCode.Timeout, Message = "AniDB did not answer" };
                }

                _logger.Debug("AniDB answered {Reply}; trying again in {Gap}", reply?.Message ?? "nothing", gap);
            }
        }
        finally
        {
            _requestLock.Release();
        }
    }

    /// <summary>
    /// Waits up to <see cref="AnidbSettings.TimeoutDisplayWaitTime" /> for the reply; null when none came.
    /// </summary>
    private async Task<ApiResponse?> ReceiveReplyAsync(UdpClient udpClient)
    {
        WaitingForResponse = true;
        using var timeout = new CancellationTokenSource(AnidbSettings.TimeoutDisplayWaitTime);
        try
        {
            var received = await udpClient.ReceiveAsync(timeout.Token).ConfigureAwait(false);
            return ParseReply(Encoding.UTF8.GetString(received.Buffer));
        }
        catch (OperationCanceledException)
        {
            return null;
        }
        catch (SocketException e)
        {
            // On a connected socket an unreachable port comes back as a receive error.
            _logger.Warning("No reply was received from AniDB: {Error}", e.Message);
            return null;
        }
        finally
        {
            WaitingForResponse = false;
        }
    }
}
