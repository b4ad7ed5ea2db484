// Stand-in for VaraniumSharp.Oidc's TokenData (VaraniumSharp is not served here).
using System.IdentityModel.Tokens.Jwt;

namespace VaraniumSharp.Oidc.Models;

/// <summary>
///     An access token (a JWT) with its decoded form.
/// </summary>
public sealed class TokenData
{
    public TokenData(string token)
    {
        Token = token;
        DecodedToken = new JwtSecurityToken(token);
    }

    public JwtSecurityToken DecodedToken { get; }

    /// <summary>
    ///     When the token expires, in UTC.
    /// </summary>
    public DateTime ExpirationDate => DecodedToken.ValidTo;

    public string Token { get; }
}
