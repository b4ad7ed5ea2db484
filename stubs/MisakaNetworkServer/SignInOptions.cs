// Stand-in for the OIDC sign-in service behind NorveRix's token manager: who signs in, with which key tokens are signed, and whether sign-in is refused.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace MisakaNetworkServer;

public sealed class SignInOptions
{
    /// <summary>
    ///     The key tokens are signed with when none is given; for this machine only.
    /// </summary>
    public const string DevelopmentSigningKey = "misaka-network-stand-in-development-signing-key";

    /// <summary>
    ///     Authorization codes handed out by the authorize endpoint and not yet redeemed.
    /// </summary>
    internal ConcurrentDictionary<string, AuthorizationRequest> Codes { get; } = new();

    /// <summary>
    ///     Refresh tokens the token endpoint accepts: those given and those it issued.
    /// </summary>
    public ConcurrentDictionary<string, bool> RefreshTokens { get; } = new();

    /// <summary>
    ///     When set, the authorize endpoint answers access_denied and the token endpoint invalid_grant.
    /// </summary>
    public bool RefuseSignIn { get; set; }

    public List<string> Roles { get; set; } = [];

    public SymmetricSecurityKey SecurityKey => new(Encoding.UTF8.GetBytes(SigningKey));

    /// <summary>
    ///     At least 32 characters, as HMAC-SHA256 needs.
    /// </summary>
    public string SigningKey { get; init; } = DevelopmentSigningKey;

    public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);

    public string Username { get; set; } = "user";

    /// <summary>
    ///     A new refresh token the token endpoint will accept, for a client to start from without a browser.
    /// </summary>
    public string IssueRefreshToken()
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        RefreshTokens[token] = true;
        return token;
    }

    internal sealed record AuthorizationRequest(string ClientId, string RedirectUri, string CodeChallenge, string Nonce, string Audience);
}
