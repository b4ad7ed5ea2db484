// Stand-in for the OIDC sign-in service behind NorveRix's token manager: discovery, authorize (approving at once, with no login page), token (authorization code and refresh token grants) and userinfo.
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace MisakaNetworkServer;

/// <summary>
///     Access tokens carry the user name and roles as claims named after the audience the client asks for
///     ("{audience}/username", "{audience}/user_roles").
/// </summary>
internal static class SignInEndpoints
{
    public static void MapSignIn(this WebApplication app, SignInOptions options)
    {
        app.MapGet("/.well-known/openid-configuration", (HttpRequest request) =>
        {
            var issuer = Issuer(request);
            return Results.Json(new Dictionary<string, object>
            {
                ["issuer"] = issuer,
                ["authorization_endpoint"] = issuer + "authorize",
                ["token_endpoint"] = issuer + "oauth/token",
                ["userinfo_endpoint"] = issuer + "userinfo",
                ["jwks_uri"] = issuer + ".well-known/jwks.json",
                ["response_types_supported"] = new[] { "code" },
                ["subject_types_supported"] = new[] { "public" },
                ["id_token_signing_alg_values_supported"] = new[] { SecurityAlgorithms.HmacSha256 },
                ["grant_types_supported"] = new[] { "authorization_code", "refresh_token" },
                ["code_challenge_methods_supported"] = new[] { "S256" }
            });
        });

        // The tokens are signed with a shared secret, which is not published here.
        app.MapGet("/.well-known/jwks.json", () => Results.Json(new { keys = Array.Empty<object>() }));

        app.MapGet("/authorize", (HttpRequest request) =>
        {
            var query = request.Query;
            var redirectUri = query["redirect_uri"].ToString();
            var state = Uri.EscapeDataString(query["state"].ToString());
            if (options.RefuseSignIn)
            {
                return Results.Redirect($"{redirectUri}?error=access_denied&error_description=Sign-in%20refused&state={state}");
            }

            var code = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            // The client_id and redirect_uri are taken as given. An OIDC provider checks them
            // against the registered client.
            options.Codes[code] = new SignInOptions.AuthorizationRequest(query["client_id"].ToString(), redirectUri,
                query["code_challenge"].ToString(), query["nonce"].ToString(), query["audience"].ToString());
            return Results.Redirect($"{redirectUri}?code={code}&state={state}");
        });

        app.MapPost("/oauth/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync().ConfigureAwait(false);
            if (options.RefuseSignIn)
            {
                return Refused("Sign-in refused");
            }

            var issuer = Issuer(request);
            var audience = form["audience"].ToString();
            string? idToken = null;
            switch (form["grant_type"].ToString())
            {
                case "refresh_token":
                    if (!options.RefreshTokens.ContainsKey(form["refresh_token"].ToString()))
                    {
                        return Refused("Unknown refresh token");
                    }

                    break;
                case "authorization_code":
                    if (!options.Codes.TryRemove(form["code"].ToString(), out var authorization) ||
                        authorization.RedirectUri != form["redirect_uri"].ToString() ||
                        Base64UrlEncoder.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString()))) !=
                        authorization.CodeChallenge)
                    {
                        return Refused("Invalid authorization code");
                    }

                    audience = string.IsNullOrEmpty(audience) ? authorization.Audience : audience;
                    idToken = CreateToken(options, issuer, authorization.ClientId,
                        new Dictionary<string, object> { ["nonce"] = authorization.Nonce });
                    break;
                default:
                    return Results.Json(new Dictionary<string, string> { ["error"] = "unsupported_grant_type" }, statusCode: 400);
            }

            var claims = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(audience))
            {
                claims[$"{audience.TrimEnd('/')}/username"] = options.Username;
                claims[$"{audience.TrimEnd('/')}/user_roles"] = options.Roles.ToArray();
            }

            var response = new Dictionary<string, object>
            {
                ["access_token"] = CreateToken(options, issuer, string.IsNullOrEmpty(audience) ? issuer : audience, claims),
                ["token_type"] = "Bearer",
                ["expires_in"] = (int)options.TokenLifetime.TotalSeconds,
                ["refresh_token"] = options.IssueRefreshToken()
            };
            if (idToken is not null)
            {
                response["id_token"] = idToken;
            }

            return Results.Json(response);
        });

        // This stub gives the configured user whatever token authorized the call. An OIDC provider
        // answers with the token's own subject.
        app.MapGet("/userinfo", () => Results.Json(new Dictionary<string, string>
        {
            ["sub"] = options.Username,
            ["name"] = options.Username
        })).RequireAuthorization();
    }

    private static string CreateToken(SignInOptions options, string issuer, string audience, Dictionary<string, object> claims)
    {
        claims["sub"] = options.Username;
        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Issuer = issuer,
            Audience = audience,
            Claims = claims,
            Expires = DateTime.UtcNow.Add(options.TokenLifetime),
            SigningCredentials = new SigningCredentials(options.SecurityKey, SecurityAlgorithms.HmacSha256)
        });
    }

    private static string Issuer(HttpRequest request) => $"{request.Scheme}://{request.Host}{request.PathBase}/";

    private static IResult Refused(string description) => Results.Json(new Dictionary<string, string>
    {
        ["error"] = "invalid_grant",
        ["error_description"] = description
    }, statusCode: 400);
}
