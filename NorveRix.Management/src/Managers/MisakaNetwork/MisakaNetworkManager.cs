/*
 * Keeps one SignalR connection to the Misaka Network hub, opening it once a token is available and
 * receiving pushed AniDB titles and anime, character and seiyuu data, which it stores. One timer
 * compares the connection's state with the shared NetworkConnectionMonitor every second and
 * updates the monitor's status and a reset event. A second timer starts a new connection attempt
 * when the status is Disconnected and no login is needed. Outgoing hub calls wait on the reset
 * event and the semaphore, and are re-sent when they fail because the connection started
 * reconnecting. Token events start the connection, swap the token it sends, or tear it down on
 * logout.
 */
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using NorveRix.Repository;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.AspNetCore.SignalR.Client;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Facts;
using MisakaNetwork.TransferModels.Interfaces;
using MisakaNetwork.TransferModels.Shoko;
using MisakaNetwork.TransferModels.Unified;
using Polly;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.MisakaNetwork;

[AutomaticContainerRegistration(typeof(IMisakaNetworkManager), ServiceReuse.Singleton)]
public sealed class MisakaNetworkManager : IMisakaNetworkManager, IUnifiedHubClient, IAsyncDisposable
{
    /// <summary>
    /// Count of one: it serializes connection setup with every outgoing hub call, so a call never
    /// runs while a connection is being built.
    /// </summary>
    private readonly SemaphoreSlim _connectionSemaphore = new(1);
    private readonly Timer _connectionMonitoringTimer;
    private readonly IHubConnectionFactory _hubConnectionFactory;
    private readonly ILogger _logger;
    private readonly NetworkConnectionMonitor _networkConnectionMonitor;
    /// <summary>
    /// Set only while the hub reports Connected; outgoing calls block on it.
    /// </summary>
    private readonly ManualResetEventSlim _networkResetEvent;
    private readonly Timer _reconnectionTimer;
    private readonly IStorageManager _storageManager;
    private readonly IXeTokenManager _tokenManager;
    /// <summary>
    /// Stops a second SetupConnectionAsync from building another connection; cleared on
    /// Disconnected and on logout.
    /// </summary>
    private bool _connectionSetUp;
    private HubConnection _hubConnection;
    private VaraniumSharp.Oidc.Models.TokenData _token;

    public MisakaNetworkManager(
        IXeTokenManager tokenManager,
        ILogger logger,
        NetworkConnectionMonitor networkConnectionMonitor,
        IHubConnectionFactory hubConnectionFactory,
        IPerformanceManager performanceManager,
        IStorageManager storageManager
    )
    {
        _tokenManager = tokenManager;
        _networkConnectionMonitor = networkConnectionMonitor;
        _hubConnectionFactory = hubConnectionFactory;
        _storageManager = storageManager;
        _logger = logger.ForContext<MisakaNetworkManager>();
        _networkResetEvent = new ManualResetEventSlim();
        _tokenManager.TokenAcquired += TokenManagerOnTokenAcquired;
        _tokenManager.TokenRefreshed += TokenManagerOnTokenRefreshed;
        _tokenManager.UserLoggedOut += TokenManagerOnUserLoggedOut;
        // Polls every second, first after one second; the reconnection interval comes from the
        // performance settings.
        _connectionMonitoringTimer = new Timer(ConnectionMonitoringCallback, null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        _reconnectionTimer = new Timer(ConnectionTimerCallback, null, performanceManager.ReconnectionCheckTime, performanceManager.ReconnectionCheckTime);
    }

    public async Task AnidbTitleUpdate(AnidbAnimeTitles updatedTitle)
    {
        try
        {
            // The received counter goes up before storing, so it also counts messages that fail to
            // store.
            _networkConnectionMonitor.MessagesReceived++;
            await _storageManager.StoreAnidbTitlesAsync(updatedTitle).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // Errors are logged and swallowed so a failed store never faults the handler invoked
            // by the hub.
            _logger.Error(e, "An error occurred while trying to store Anidb titles");
        }
    }

    /// <summary>
    /// Mapping updates are accepted but neither stored nor counted.
    /// </summary>
    public Task AnimeMappingsUpdated(List<UnifiedAnimeMapping> updatedMappingData)
        => Task.CompletedTask;

    public Task AnimeMappingUpdated(UnifiedAnimeMapping updatedMappingData)
        => Task.CompletedTask;

    public async Task AnimeUpdate(UnifiedAnimeData updatedAnime)
    {
        try
        {
            _networkConnectionMonitor.MessagesReceived++;

            if (updatedAnime is null)
            {
                _logger.Warning("Received a null anime from the MisakaNetwork");
                return;
            }

            await _storageManager.StoreUnifiedAnimeAsync(updatedAnime).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while trying to store anime data");
        }
    }

    public async Task CharacterUpdate(UnifiedCharacterData updatedCharacter)
    {
        try
        {
            _networkConnectionMonitor.MessagesReceived++;
            await _storageManager.StoreUnifiedCharacterAsync(updatedCharacter).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while trying to store character data");
        }
    }

    public async ValueTask DisposeAsync()
    {
        // The connection is null before the first setup and after logout.
        if (_hubConnection is not null)
        {
            await _hubConnection.StopAsync().ConfigureAwait(true);
            await _hubConnection.DisposeAsync().ConfigureAwait(true);
        }

        await _reconnectionTimer.DisposeAsync().ConfigureAwait(true);
        await _connectionMonitoringTimer.DisposeAsync().ConfigureAwait(true);
        _connectionSemaphore.Dispose();
        _networkResetEvent.Dispose();
    }

    public async Task<T> InvokeMethodOnHubAsync<T>(string methodName, params object[] args)
    {
        // Returns default(T) at once instead of waiting when no connection object exists.
        if (_hubConnection is null)
        {
            _logger.Warning("Cannot invoke method on the hub as the connection is not open");
            return default;
        }

        return await InvokeHubMethodAsync<T>(async (s, objects) =>
            await _hubConnection.InvokeCoreAsync<T>(s, objects).ConfigureAwait(false), methodName, args
        ).ConfigureAwait(false);
    }

    public async Task SeiyuuUpdate(UnifiedSeiyuuData updatedSeiyuuData)
    {
        try
        {
            _networkConnectionMonitor.MessagesReceived++;
            await _storageManager.StoreUnifiedSeiyuuAsync(updatedSeiyuuData).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while trying to store seiyuu data");
        }
    }

    public async Task SetupConnectionAsync()
    {
        // Checked before taking the semaphore, so a missing token marks the status NoToken without
        // blocking outgoing calls.
        if (_tokenManager.RequiresAuthentication)
        {
            _networkConnectionMonitor.IsConnected = false;
            _networkConnectionMonitor.LastConnectionStatusChange = DateTime.Now;
            _networkConnectionMonitor.Status = NetworkStatus.NoToken;
            _logger.Warning("No access token found - Cannot connect to the Misaka Network");
            return;
        }

        try
        {
            await _connectionSemaphore.WaitAsync();

            // Guards against duplicate connections when a token event and the reconnection timer
            // both request setup.
            if (_connectionSetUp)
            {
                _logger.Information("Cannot set up the Misaka Network connection as the connection is already open");
                return;
            }

            var retrievedToken = await _tokenManager.RetrieveTokenAsync().ConfigureAwait(false);

            _token = retrievedToken;
            // The token provider delegate reads _token each time it is called, so a token replaced
            // by the refresh handler is used without rebuilding the connection.
            _hubConnection = _hubConnectionFactory.BuildHubConnection("UnifiedHub", GetTokenAsync);
            // Each handler starts its method with Task.Run and returns that task to the
            // connection.
            _hubConnection.On<AnidbAnimeTitles>("AnidbTitleUpdate", titles => Task.Run(() => AnidbTitleUpdate(titles)));
            _hubConnection.On<UnifiedAnimeData>("AnimeUpdate", data => Task.Run(() => AnimeUpdate(data)));
            _hubConnection.On<UnifiedCharacterData>("CharacterUpdate", data => Task.Run(() => CharacterUpdate(data)));
            _hubConnection.On<UnifiedSeiyuuData>("SeiyuuUpdate", data => Task.Run(() => SeiyuuUpdate(data)));
            _hubConnection.On<List<UnifiedAnimeMapping>>("AnimeMappingsUpdated", data => Task.Run(() => AnimeMappingsUpdated(data)));
            _hubConnection.On<UnifiedAnimeMapping>("AnimeMappingUpdated", data => Task.Run(() => AnimeMappingUpdated(data)));
            await _hubConnection.StartAsync().ConfigureAwait(false);
            // Set only after StartAsync succeeds; if it throws, the flag stays false and a later
            // reconnection tick can try again.
            _connectionSetUp = true;
            _logger.Information("Connection to the Misaka Network has been established");
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while trying to connect to the Misaka Network");
        }
        finally
        {
            _connectionSemaphore.Release();
        }
    }

    private void ConnectionMonitoringCallback(object state)
    {
        // With no connection object, Disconnected is reported every tick, which also resets the
        // status to NoToken or Disconnected.
        if (_hubConnection is null)
        {
            HubConnectionOnStateChanged(HubConnectionState.Disconnected);
            return;
        }

        // Compares enum names case-insensitively, e.g. Status Connected against State Connected
        // matches and nothing changes. NoToken has no hub counterpart, so it is replaced on the
        // next tick whenever a connection object exists.
        if (!_networkConnectionMonitor.Status.ToString().Equals(_hubConnection.State.ToString(), StringComparison.InvariantCultureIgnoreCase))
            HubConnectionOnStateChanged(_hubConnection.State);
    }

    private void ConnectionTimerCallback(object state)
    {
        // Connecting, Reconnecting and NoToken do not trigger a new attempt; only Disconnected
        // with a usable login does.
        if (_networkConnectionMonitor.Status is NetworkStatus.Disconnected && !_tokenManager.RequiresAuthentication)
        {
            // Shows Connecting before the asynchronous setup runs.
            HubConnectionOnStateChanged(HubConnectionState.Connecting);
            Task.Run(SetupConnectionAsync);
        }
    }

    private Task<string> GetTokenAsync() => Task.FromResult(_token?.Token);

    private void HubConnectionOnStateChanged(HubConnectionState stateChange)
    {
        try
        {
            switch (stateChange)
            {
                case HubConnectionState.Connected:
                    // Releases any outgoing calls blocked in InvokeHubMethodAsync.
                    _networkResetEvent.Set();
                    _networkConnectionMonitor.IsConnected = true;
                    _networkConnectionMonitor.Status = NetworkStatus.Connected;
                    break;
                case HubConnectionState.Disconnected:
                    _networkResetEvent.Reset();
                    _networkConnectionMonitor.IsConnected = false;
                    // A required login shows as NoToken rather than Disconnected, which keeps the
                    // reconnection timer from retrying.
                    _networkConnectionMonitor.Status = _tokenManager.RequiresAuthentication ? NetworkStatus.NoToken : NetworkStatus.Disconnected;
                    // Clearing the flag lets the next SetupConnectionAsync build a fresh
                    // connection.
                    _connectionSetUp = false;
                    break;
                case HubConnectionState.Connecting:
                    _networkResetEvent.Reset();
                    _networkConnectionMonitor.IsConnected = false;
                    _networkConnectionMonitor.Status = NetworkStatus.Connecting;
                    break;
                case HubConnectionState.Reconnecting:
                    _networkResetEvent.Reset();
                    _networkConnectionMonitor.IsConnected = false;
                    _networkConnectionMonitor.Status = NetworkStatus.Reconnecting;
                    break;
                default:
#pragma warning disable S3928
                    // The exception is caught below and only logged, so the monitor's timestamp is
                    // not updated for an unknown state.
                    throw new ArgumentOutOfRangeException($"{stateChange} has not been implemented and cannot be handled");
#pragma warning restore S3928
            }

            _networkConnectionMonitor.LastConnectionStatusChange = DateTime.Now;
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while handling connection state switching");
        }
    }

    private async Task<T> InvokeHubMethodAsync<T>(Func<string, object[], Task<T>> hubCallFunc, string methodName, params object[] args)
    {
        // Blocks the calling thread, with no timeout, until a Connected state sets the event.
        _networkResetEvent.Wait();
        await _connectionSemaphore.WaitAsync();

        try
        {
            // Counted per attempt, so a re-sent call is counted again.
            _networkConnectionMonitor.MessagesSent++;
            return await hubCallFunc(methodName, args).ConfigureAwait(false);
        }
        catch (Exception e) when (e.Message is "Data cannot be sent because the WebSocket connection is reconnecting."
                                      or "Connection started reconnecting before invocation result was received.")
        {
            _logger.Warning(e, "Connection dropped - Request will be re-queued");
        }
        finally
        {
            _connectionSemaphore.Release();
        }

        // Re-sends the call by recursing; the event wait at the top holds the retry until the
        // connection reports Connected again.
        return await InvokeHubMethodAsync(hubCallFunc, methodName, args).ConfigureAwait(false);
    }

    private void TokenManagerOnTokenAcquired(object sender, EventArgs e)
    {
        _logger.Information("Access token was acquired - Requesting connection startup");
        // Setup runs on the thread pool, so the token manager's event is not held up by the
        // connection start.
        Task.Run(SetupConnectionAsync);
    }

    private void TokenManagerOnTokenRefreshed(object sender, VaraniumSharp.Oidc.Models.TokenData e)
    {
        // Only the stored token changes; the open connection is kept and reads the new value
        // through GetTokenAsync.
        _token = e;
        _logger.Information("Access token has been replaced with refreshed token");
    }

    /// <summary>
    /// async void because it is an event handler; exceptions from stopping or disposing are not
    /// caught here.
    /// </summary>
    private async void TokenManagerOnUserLoggedOut(object sender, EventArgs e)
    {
        _connectionSetUp = false;

        if (_hubConnection is not null)
        {
            await _hubConnection.StopAsync();
            await _hubConnection.DisposeAsync();
            // Nulling the connection makes the monitoring timer report Disconnected, so the status
            // moves to NoToken if login is now required.
            _hubConnection = null;
        }

        _token = null;
    }
}
