// Stand-in for VaraniumSharp.Oidc's ITokenManager (VaraniumSharp is not served here).
using VaraniumSharp.Oidc.Models;

namespace VaraniumSharp.Oidc.Interfaces;

public interface ITokenManager
{
    /// <summary>
    ///     Raised with the token name and the new token whenever a token was renewed with its refresh token.
    /// </summary>
    event EventHandler<KeyValuePair<string, TokenData>>? TokenRefreshed;

    Task AddServerDetails(string tokenName, IdentityServerConnectionDetails connectionDetails);

    /// <summary>
    ///     Returns a valid access token for the name: the one held, the stored one, a refreshed one, or else one from a
    ///     sign-in through the browser. The parameters go with the sign-in and refresh requests. Null when the sign-in
    ///     fails.
    /// </summary>
    Task<TokenData?> CheckSigninAsync(string tokenName, Dictionary<string, string> extraParameters);
}
