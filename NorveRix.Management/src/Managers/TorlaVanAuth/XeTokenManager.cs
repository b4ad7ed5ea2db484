/*
 * Tracks the user's sign-in state for one named identity server and exposes the username, roles
 * and token expiry taken from the token's claims. PopulateDataAsync registers the server's
 * connection details under TokenName and loads any stored token. RetrieveTokenAsync runs the
 * sign-in check against that same name. Both paths feed a token through ExtractDataFromToken and
 * set the RequiresAuthentication and CanLogOut flags. LogoutAsync overwrites the stored setting
 * under the same name and resets every user field, and token refreshes reported by the token
 * manager are forwarded as TokenRefreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.Enumerations;
using NorveRix.Models.SettingPersistence;
using NorveRix.Models.User;
using PropertyChanged;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Oidc.Interfaces;
using VaraniumSharp.Oidc.Models;

namespace NorveRix.Management.Managers.TorlaVanAuth;

[AutomaticContainerRegistration(typeof(IXeTokenManager), ServiceReuse.Singleton)]
public class XeTokenManager : IXeTokenManager
{ 
    /// <summary>
    /// One name keys the server registration, the token storage lookup, the sign-in check and the
    /// saved logout setting, so all four must stay identical.
    /// </summary>
    private const string TokenName = "Torlavan.Auth0";

    private readonly string _returnHtml =
        $"<html><body style='background: black'><div style='display: flex; flex-direction: column; align-content: center; justify-content: center; color: lightgray;'><h1 style='display: flex; align-content: center; justify-content: center;'>You now have access to the MisakaNetwork</h1><h3 style='display: flex; align-content: center; justify-content: center;'>You can safely close this page and return to NORVERIX</h3><div style='display: flex; align-content: center; justify-content: center;'><img src='{UrlPathBuilder.GetMimetoImageUrl("charlotte.jpg")}' width='500' /></div></div></body></html>";
    
    private readonly ILogger _logger;
    private readonly ISettingManager _settingManager;

    [DoNotNotify]
    private readonly ITokenManager _tokenManager;

    [DoNotNotify]
    private readonly ITokenStorage _tokenStorage;

    /// <summary>
    /// Holds the last token whose claims were applied. RetrieveTokenAsync compares against it to
    /// skip re-extracting an unchanged token.
    /// </summary>
    private TokenData? _currentToken;
    private DateTime _expirationDate;
    private string _username;

    public XeTokenManager(ITokenManager tokenManager, ITokenStorage tokenStorage, ILogger logger, ISettingManager settingManager)
    {
        _tokenManager = tokenManager;
        _tokenStorage = tokenStorage;
        _settingManager = settingManager;
        _logger = logger.ForContext<XeTokenManager>();

        _tokenManager.TokenRefreshed += TokenManagerOnTokenRefreshed;
        _username = StaticStrings.NotAuthorized;
        Roles = [StaticStrings.None];
    }

    public bool CanLogOut { get; private set; }
    public DateTime ExpirationDate
    {
        get => _expirationDate;
        private set
        {
            // LocalExpirationDate is only recomputed when the value actually changes. Assigning
            // the same date leaves both properties untouched.
            if (DateTime.Equals(_expirationDate, value))
            {
                return;
            }

            _expirationDate = value;
            LocalExpirationDate = value.ToLocalTime();
        }
    }
    public DateTime LocalExpirationDate { get; private set; }
    public bool RequiresAuthentication { get; private set; }
    public List<string> Roles { get; private set; }
    public string Username
    {
        get => _username;
        private set
        {
            if (string.Equals(_username, value, StringComparison.Ordinal))
            {
                return;
            }

            _username = value;

            // The static helper is updated only on a real change, keeping other readers of the
            // username in step with this instance.
            TorlaVanUserHelper.Username = value;
        }
    }

    public async Task LogoutAsync()
    {
        var tokenOptions = new TokenOptions();
        var setting = new DomainSettingModel(TokenName);
        setting.SetValue(tokenOptions);
        
        // Saving an empty TokenOptions under the token name replaces whatever token data was
        // persisted for this computer.
        await _settingManager.SaveComputerSpecificSettingAsync(setting).ConfigureAwait(false);

        Username = StaticStrings.NotAuthorized;
        ExpirationDate = DateTime.MinValue;
        // This is set explicitly because the ExpirationDate setter returns early when the date is
        // already MinValue. Also, converting MinValue to local time need not yield MinValue.
        LocalExpirationDate = DateTime.MinValue;
        Roles = [StaticStrings.None];

        // Subscribers run while RequiresAuthentication and CanLogOut still hold their pre-logout
        // values.
        UserLoggedOut?.Invoke(this, EventArgs.Empty);
        RequiresAuthentication = true;
        CanLogOut = false;
    }

    public async Task PopulateDataAsync()
    {
        var policy = new IdentityModel.OidcClient.Policy { RequireAccessTokenHash = false };
        var connectionDetails = new IdentityModel.OidcClient.OidcClientOptions
        {
            Authority = UrlPathBuilder.GetAuthenticationAuthorityUrl(), 
            ClientId = "YOUR_CLIENT_ID", 
            ClientSecret = "YOUR_CLIENT_SECRET", 
            TokenClientCredentialStyle = IdentityModel.Client.ClientCredentialStyle.PostBody, 
            Policy = policy,
            Scope = $"{StaticStrings.OidcOpenId} {StaticStrings.OidcOfflineAccess} {UrlPathBuilder.GetUserRoleUrl()} {UrlPathBuilder.GetUsernameUrl()}",
            RedirectUri = UrlPathBuilder.GetAuthRedirectUrl(15585)
        };
        
        // The HTML is handed over as the page to return to the browser once sign-in completes.
        await _tokenManager.AddServerDetails(TokenName, new IdentityServerConnectionDetails(false, connectionDetails) { ReturnToClientHtml = _returnHtml })
                           .ConfigureAwait(false);
        
        var token = await _tokenStorage.RetrieveAccessTokenAsync(TokenName).ConfigureAwait(false);
        
        _currentToken = token;
        
        // A null token returns early here, leaving the constructor defaults of not-authorized and
        // a single None role in place.
        ExtractDataFromToken(_currentToken);

        RequiresAuthentication = _currentToken is null;
        CanLogOut = !RequiresAuthentication;
    }

    public async Task<TokenData?> RetrieveTokenAsync()
    {
        // This records whether authentication was needed before the flags are cleared. For
        // example, a first sign-in that starts with RequiresAuthentication true and returns a new
        // token raises TokenAcquired, while a silent renewal does not.
        var broadcastRetrieval = RequiresAuthentication;
        // Both flags stay false while the check is in progress and are set again from its outcome.
        RequiresAuthentication = false;
        CanLogOut = false;

        TokenData? token = null;
        
        try
        {
            token = await _tokenManager.CheckSigninAsync(TokenName, new Dictionary<string, string> { { StaticStrings.Audience, UrlPathBuilder.GetMisakaNetworkUrl() } })
                                       .ConfigureAwait(false);

            if (token is null)
            {
                RequiresAuthentication = true;
                CanLogOut = false;
            }
            else
            {
                CanLogOut = true;
            }
            // A token equal to the current one leaves the claims unchanged.
            if (token is not null && token != _currentToken)
            {
                ExtractDataFromToken(token);
                
                _currentToken = token;
                
                if (broadcastRetrieval)
                {
                    TokenAcquired?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        catch (Exception ex)
        {
            // The exception is not rethrown. The method returns null when the sign-in check itself
            // threw, or the new token if the failure happened during claim extraction.
            _logger.Error(ex, "An error occurred while trying to retrieve Access Token");
            RequiresAuthentication = true;
            CanLogOut = false;
        }
        
        return token;
    }

    private void ExtractDataFromToken(TokenData? token)
    {
        if (token is null)
        {
            return;
        }

        // The claims are materialised into a List so that Find can be used. A missing username
        // claim yields the Unknown placeholder.
        var claims = token.DecodedToken.Claims.ToList();

        // Is there possibly a better way to do this? Probably, but not that easy to figure at the moment
        Username = claims.Find(x => x.Type == UrlPathBuilder.GetUsernameUrl())?.Value ?? StaticStrings.Unknown;
        ExpirationDate = token.ExpirationDate;

        // Role claims are sorted alphabetically. With no role claims this becomes an empty list,
        // replacing the None placeholder.
        Roles = claims.Where(x => x.Type == UrlPathBuilder.GetUserRoleUrl())
                      .Select(x => x.Value)
                      .OrderBy(x => x)
                      .ToList();
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler? TokenAcquired;
    public event EventHandler<TokenData>? TokenRefreshed;
    public event EventHandler? UserLoggedOut;

    /// <summary>
    /// Every refresh the token manager reports is forwarded without checking its key, and only the
    /// TokenData is passed on.
    /// </summary>
    private void TokenManagerOnTokenRefreshed(object? sender, KeyValuePair<string, TokenData> e)
    {
        TokenRefreshed?.Invoke(this, e.Value);
    }
}
