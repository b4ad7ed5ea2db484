// Stand-in for VaraniumSharp.Oidc's ITokenStorage (VaraniumSharp is not served here).
using VaraniumSharp.Oidc.Models;

namespace VaraniumSharp.Oidc.Interfaces;

/// <summary>
///     Where the token manager keeps the tokens of each token name.
/// </summary>
public interface ITokenStorage
{
    Task<TokenData> RetrieveAccessTokenAsync(string tokenName);

    Task<string> RetrieveRefreshTokenAsync(string tokenName);

    Task StoreAccessTokenAsync(string tokenName, string accessToken);

    Task StoreRefreshTokenAsync(string tokenName, string refreshToken);
}
