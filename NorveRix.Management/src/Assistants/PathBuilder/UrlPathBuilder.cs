/*
 * Assembles the web addresses the application opens or calls, joining private constant pieces by
 * string interpolation. Search builders insert the caller's string into the query, and only
 * GetNyaaSearchUrl passes it through Uri.EscapeDataString first. Two addresses, the sign-in
 * authority and the network base, are settable properties. The username and user-role URLs read
 * the network base at each call, so changing that base changes them too.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Assistants.PathBuilder;

public static class UrlPathBuilder
{
    private const string Add = "add";
    private const string Mimeto = "mimeto";
    private const string Release = "release";
    private const string NumberRegex = "[0-9]";
    /// <summary>
    /// Appended to NumberRegex, this yields "[0-9]+[/]{0,1}.*", which matches one or more digits,
    /// an optional slash, then any title text.
    /// </summary>
    private const string AnimeTitleRegex = "+[/]{0,1}.*";
    private const string Localhost = "localhost";
    private const string MalDomain = "myanimelist.net";
    private const string AnidbPerlBin = "perl-bin/animedb.pl";
    private const string AnidbDomain = "anidb.net";
    /// <summary>
    /// SecureDomain and InsecureDomain hold the scheme written before "://", not a host.
    /// </summary>
    private const string SecureDomain = "https";
    private const string InsecureDomain = "http";
    private const string AniListDomain = "anilist.co";
    private const string Search = "search";
    private const string AcceleratorBase = "accelerator.samplevendor.example";
    private const string Subgroup = "subgroup";
    private const string NyaaDomain = "nyaa.si";
    private const string TokyoToshokanDomain = "www.tokyotosho.info";
    private const string BakaBtDomain = "bakabt.me";
    private const string TorlaVan = "samplevendor";
    private const string TorlaVanComDomain = $"{TorlaVan}.example";
    private const string TorlaVanXyzDomain = $"{TorlaVan}-media.example";
    private const string Auth0 = "auth0.com";
    private const string MisakaNetwork = "misakanetwork";
    private const string UserRoles = "user_roles";
    private const string Username = "username";
    private const string Images = "Images";
    private const string FollowLink = "FollowLinkView";
    private static string Anime => "anime";

    public static string GetAcceleratorFollowLinkUrl()
    {
        return $"{SecureDomain}://{AcceleratorBase}/{FollowLink}";
    }
    
    public static string GetAcceleratorSearchUrl(string subgroup, string searchString)
    {
        return $"{SecureDomain}://{AcceleratorBase}/?{Subgroup}={subgroup}&{Search}={searchString}";
    }

    public static string GetMimetoImageUrl(string image)
    {
        return $"{SecureDomain}://{Mimeto}.{TorlaVanXyzDomain}/{Images}/{image}";
    }

    public static string GetAnidbIdUrl(int id)
    {
        return $"{SecureDomain}://{AnidbDomain}/{AnidbPerlBin}?show=anime&aid={id}";
    }

    public static string GetAnidbReleaseUrl(int id)
    {
        return $"{SecureDomain}://{AnidbDomain}/{Anime}/{id}/{Release}/{Add}";
    }

    public static string GetAnidbSearchUrl(string searchString)
    {
        return $"{SecureDomain}://{AnidbDomain}/{AnidbPerlBin}?show=animelist&do.search=search&adb.search={searchString}";
    }

    public static string GetAniListIdUrl(int id)
    {
        return $"{SecureDomain}://{AniListDomain}/{Anime}/{id}";
    }

    public static string GetAniListSearchUrl(string searchString)
    {
        return $"{SecureDomain}://{AniListDomain}/{Search}/{Anime}?sort=SEARCH_MATCH&search={searchString}";
    }

    /// <summary>
    /// Returns regex pattern text, not a URL, that matches an entry page of the given provider. The
    /// Anidb case accepts both the /anime/ path and the perl-bin query form, with "\\?" escaping
    /// the literal question mark, and it needs only one digit after either form. Any provider other
    /// than the three handled throws ArgumentOutOfRangeException.
    /// </summary>
    public static string GetAnimeUrlRegexForProvider(DataProviders provider)
    {
        return provider switch
        {
            DataProviders.Anidb => $"{SecureDomain}://{AnidbDomain}/({Anime}/|{AnidbPerlBin}\\?show={Anime}&aid=){NumberRegex}",
            DataProviders.AniList => $"{SecureDomain}://{AniListDomain}/{Anime}/{NumberRegex}{AnimeTitleRegex}",
            DataProviders.Mal => $"{SecureDomain}://{MalDomain}/{Anime}/{NumberRegex}{AnimeTitleRegex}",
            _ => throw new ArgumentOutOfRangeException(nameof(provider), provider, null)
        };
    }
    
    /// <summary>
    /// The sign-in authority; a run or a test may point it at another server.
    /// </summary>
    public static string AuthenticationAuthorityUrl { get; set; } = $"https://{TorlaVan}.eu.{Auth0}/";

    /// <summary>
    /// The Misaka Network's base address; a run or a test may point it at another server.
    /// </summary>
    public static string MisakaNetworkUrl { get; set; } = $"{SecureDomain}://{MisakaNetwork}.{TorlaVanComDomain}";

    /// <summary>
    /// Returns the property's current value, including any value assigned since start-up.
    /// </summary>
    public static string GetAuthenticationAuthorityUrl()
    {
        return AuthenticationAuthorityUrl;
    }

    public static string GetAuthRedirectUrl(int port)
    {
        return $"{InsecureDomain}://{Localhost}:{port}/";
    }

    public static string GetBakaBtSearchUrl(string searchString)
    {
        return $"{SecureDomain}://{BakaBtDomain}/browse.php?q={searchString}";
    }

    public static string GetMalIdUrl(int id)
    {
        return $"{SecureDomain}://{MalDomain}/{Anime}/{id}";
    }

    public static string GetMalSearchUrl(string searchString)
    {
        return $"{SecureDomain}://{MalDomain}/{Anime}.php?q={searchString}";
    }

    public static string GetMisakaNetworkUrl()
    {
        return MisakaNetworkUrl;
    }

    public static string GetNyaaSearchUrl(string searchString)
    {
        // Escapes the search text, so "a b&c" becomes "a%20b%26c" in the q parameter.
        return $"{SecureDomain}://{NyaaDomain}/?q={Uri.EscapeDataString(searchString)}&f=0&c=1_2";
    }

    public static string GetTokyoToshokanSearchUrl(string searchString)
    {
        return $"{SecureDomain}://{TokyoToshokanDomain}/{Search}.php?terms={searchString}&type=1";
    }

    public static string GetUsernameUrl()
    {
        // Reads MisakaNetworkUrl at call time, so the result is the current base followed by
        // /username.
        return $"{GetMisakaNetworkUrl()}/{Username}";
    }

    public static string GetUserRoleUrl()
    {
        return $"{GetMisakaNetworkUrl()}/{UserRoles}";
    }
}
