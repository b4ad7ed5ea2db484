// Stand-in for VaraniumSharp.Oidc's IdentityServerConnectionDetails (VaraniumSharp is not served here).
using IdentityModel.OidcClient;

namespace VaraniumSharp.Oidc.Models;

/// <summary>
///     How to sign in with an OpenID Connect server.
/// </summary>
/// <param name="forceInteractiveSignIn">Sign in through the browser even when a stored token or refresh token could be used.</param>
/// <param name="clientOptions">The OIDC client settings; its RedirectUri is a loopback address the sign-in listens on.</param>
public sealed class IdentityServerConnectionDetails(bool forceInteractiveSignIn, OidcClientOptions clientOptions)
{
    public OidcClientOptions ClientOptions { get; } = clientOptions;

    public bool ForceInteractiveSignIn { get; } = forceInteractiveSignIn;

    /// <summary>
    ///     The page the browser shows once the sign-in has come back to the application.
    /// </summary>
    public string ReturnToClientHtml { get; set; } = string.Empty;
}
