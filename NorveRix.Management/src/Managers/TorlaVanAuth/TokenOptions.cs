/*
 * Holds one token name's encrypted access and refresh tokens, both starting out empty.
 */
namespace NorveRix.Management.Managers.TorlaVanAuth;

public sealed class TokenOptions
{
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }

    public TokenOptions()
    {
        AccessToken = string.Empty;
        RefreshToken = string.Empty;
    }
}
