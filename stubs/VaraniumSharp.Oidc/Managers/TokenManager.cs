// Stand-in for VaraniumSharp.Oidc's token manager (VaraniumSharp is not served here); IdentityModel.OidcClient does the
// protocol work.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Text;
using IdentityModel.Client;
using IdentityModel.OidcClient;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Concurrency;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Oidc.Interfaces;
using VaraniumSharp.Oidc.Models;

namespace VaraniumSharp.Oidc.Managers;

/// <summary>
///     Signs in through the system browser with a listener on the loopback redirect address, keeps the tokens in
///     <see cref="ITokenStorage" /> and renews each access token with its refresh token a minute before it expires.
/// </summary>
[AutomaticContainerRegistration(typeof(ITokenManager), ServiceReuse.Singleton)]
public sealed class TokenManager : ITokenManager
{
    private static readonly TimeSpan RenewBeforeExpiry = TimeSpan.FromMinutes(1);
    private static readonly TimeSpan SignInTimeout = TimeSpan.FromMinutes(5);

    private readonly ConcurrentDictionary<string, IdentityServerConnectionDetails> _connectionDetails = new();
    private readonly ILogger _logger = Log.ForContext<TokenManager>();
    private readonly ConcurrentDictionary<string, Timer> _renewTimers = new();
    private readonly SemaphoreSlimHelper<string> _tokenLocks = new();
    private readonly ConcurrentDictionary<string, TokenData> _tokens = new();
    private readonly ITokenStorage _tokenStorage;

    public TokenManager(ITokenStorage tokenStorage)
    {
        _tokenStorage = tokenStorage;
    }

    public event EventHandler<KeyValuePair<string, TokenData>>? TokenRefreshed;

    public Task AddServerDetails(string tokenName, IdentityServerConnectionDetails connectionDetails)
    {
        _connectionDetails[tokenName] = connectionDetails;
        return Task.CompletedTask;
    }

    public async Task<TokenData?> CheckSigninAsync(string tokenName, Dictionary<string, string> extraParameters)
    {
        if (!_connectionDetails.TryGetValue(tokenName, out var details))
        {
            throw new InvalidOperationException($"No server details were added for {tokenName}");
        }

        using (await _tokenLocks.AcquireSemaphoreSlimAsync(tokenName).ConfigureAwait(false))
        {
            if (!details.ForceInteractiveSignIn)
            {
                if (_tokens.TryGetValue(tokenName, out var held) && IsValid(held))
                {
                    return held;
                }

                var stored = await _tokenStorage.RetrieveAccessTokenAsync(tokenName).ConfigureAwait(false);
                if (stored is not null && IsValid(stored))
                {
                    Keep(tokenName, stored, details, extraParameters);
                    return stored;
                }

                var renewed = await RenewAsync(tokenName, details, extraParameters).ConfigureAwait(false);
                if (renewed is not null)
                {
                    return renewed;
                }
            }

            return await SignInAsync(tokenName, details, extraParameters).ConfigureAwait(false);
        }
    }

    private static bool IsValid(TokenData token) => token.ExpirationDate > DateTime.UtcNow.Add(RenewBeforeExpiry);

    /// <summary>
    ///     Holds the token and sets the timer that renews it.
    /// </summary>
    private void Keep(string tokenName, TokenData token, IdentityServerConnectionDetails details,
        Dictionary<string, string> extraParameters)
    {
        _tokens[tokenName] = token;
        var due = token.ExpirationDate - DateTime.UtcNow - RenewBeforeExpiry;
        // A timer cannot wait longer than about 49 days; a later expiry is checked again then.
        due = due < TimeSpan.Zero ? TimeSpan.Zero : due > TimeSpan.FromDays(49) ? TimeSpan.FromDays(49) : due;
        var timer = new Timer(_ => _ = RenewOnTimerAsync(tokenName, details, extraParameters), null, due,
            Timeout.InfiniteTimeSpan);
        if (_renewTimers.TryGetValue(tokenName, out var previous))
        {
            previous.Dispose();
        }

        _renewTimers[tokenName] = timer;
    }

    /// <summary>
    ///     Renews the access token with the stored refresh token; null when there is none or the server refuses it.
    /// </summary>
    private async Task<TokenData?> RenewAsync(string tokenName, IdentityServerConnectionDetails details,
        Dictionary<string, string> extraParameters)
    {
        var refreshToken = await _tokenStorage.RetrieveRefreshTokenAsync(tokenName).ConfigureAwait(false);
        if (string.IsNullOrEmpty(refreshToken))
        {
            return null;
        }

        var result = await new OidcClient(details.ClientOptions)
            .RefreshTokenAsync(refreshToken, new Parameters(extraParameters)).ConfigureAwait(false);
        if (result.IsError)
        {
            _logger.Warning("Renewing the token for {TokenName} failed: {Error}", tokenName, result.Error);
            return null;
        }

        var token = await StoreAsync(tokenName, result.AccessToken, result.RefreshToken).ConfigureAwait(false);
        Keep(tokenName, token, details, extraParameters);
        TokenRefreshed?.Invoke(this, new KeyValuePair<string, TokenData>(tokenName, token));
        return token;
    }

    private async Task RenewOnTimerAsync(string tokenName, IdentityServerConnectionDetails details,
        Dictionary<string, string> extraParameters)
    {
        try
        {
            using (await _tokenLocks.AcquireSemaphoreSlimAsync(tokenName).ConfigureAwait(false))
            {
                if (_tokens.TryGetValue(tokenName, out var held) && IsValid(held))
                {
                    Keep(tokenName, held, details, extraParameters);
                    return;
                }

                await RenewAsync(tokenName, details, extraParameters).ConfigureAwait(false);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "Renewing the token for {TokenName} failed", tokenName);
        }
    }

    /// <summary>
    ///     Opens the sign-in page in the system browser and completes the sign-in when the browser comes back to the
    ///     redirect address; null when the server reports an error or nobody signs in within five minutes.
    /// </summary>
    private async Task<TokenData?> SignInAsync(string tokenName, IdentityServerConnectionDetails details,
        Dictionary<string, string> extraParameters)
    {
        var client = new OidcClient(details.ClientOptions);
        var state = await client.PrepareLoginAsync(new Parameters(extraParameters)).ConfigureAwait(false);

        var redirectUri = new Uri(details.ClientOptions.RedirectUri);
        using var listener = new HttpListener();
        listener.Prefixes.Add($"{redirectUri.Scheme}://{redirectUri.Authority}/");
        listener.Start();
        Process.Start(new ProcessStartInfo(state.StartUrl) { UseShellExecute = true });

        var contextTask = listener.GetContextAsync();
        if (await Task.WhenAny(contextTask, Task.Delay(SignInTimeout)).ConfigureAwait(false) != contextTask)
        {
            _logger.Warning("Nobody signed in for {TokenName} in time", tokenName);
            return null;
        }

        var context = await contextTask.ConfigureAwait(false);
        var page = Encoding.UTF8.GetBytes(details.ReturnToClientHtml);
        context.Response.ContentType = "text/html; charset=utf-8";
        context.Response.ContentLength64 = page.Length;
        await context.Response.OutputStream.WriteAsync(page).ConfigureAwait(false);
        context.Response.Close();

        var result = await client.ProcessResponseAsync(context.Request.Url!.AbsoluteUri, state,
            new Parameters(extraParameters)).ConfigureAwait(false);
        if (result.IsError)
        {
            _logger.Warning("Signing in for {TokenName} failed: {Error}", tokenName, result.Error);
            return null;
        }

        var token = await StoreAsync(tokenName, result.AccessToken, result.RefreshToken).ConfigureAwait(false);
        Keep(tokenName, token, details, extraParameters);
        return token;
    }

    private async Task<TokenData> StoreAsync(string tokenName, string accessToken, string? refreshToken)
    {
        await _tokenStorage.StoreAccessTokenAsync(tokenName, accessToken).ConfigureAwait(false);
        if (!string.IsNullOrEmpty(refreshToken))
        {
            await _tokenStorage.StoreRefreshTokenAsync(tokenName, refreshToken).ConfigureAwait(false);
        }

        return new TokenData(accessToken);
    }
}
