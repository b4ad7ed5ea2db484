namespace NorveRix.Models.Enumerations;

/// <summary>
///     Strings that stand for a missing or not yet known value.
/// </summary>
public static class StaticStrings
{
    /// <summary>
    ///     The season of anime whose season is not announced yet.
    /// </summary>
    public const string ToBeAnnounced = "TBA";

    public const string Unknown = "Unknown";

    /// <summary>
    ///     A file or folder whose path holds this marker goes to the blacklist instead of the import.
    /// </summary>
    public const string AddToBlacklist = "[Blacklist]";

    /// <summary>
    ///     The video files that are imported, by extension.
    /// </summary>
    public const string AcceptedExtensionStringRegex = @"\.(mkv|mp4|avi|m4v|ogm|wmv|mpg|mpeg|mov|webm|ts|flv|rmvb)$";

    public const string AllSubgroups = "0";
    public const string AnidbId = "AniDB Id";
    public const string AnidbTitle = "AniDB Title";

    /// <summary>
    ///     The entry type of a drop target that takes drag data of any type.
    /// </summary>
    public const string AnyData = "AnyData";

    public const string Audience = "audience";
    public const string DefaultEpisodes = "1&";
    public const string EmptyTime = "--:--";
    public const string JsonExtension = ".json";
    public const string MimetoDeleted = "MimetoDeleted";
    public const string NoDataReceived = "No data received";
    public const string None = "None";
    public const string NotAuthorized = "Not authorized";
    public const string OidcOfflineAccess = "offline_access";
    public const string OidcOpenId = "openid";
    public const string ProviderId = "Provider Id";
    public const string ProviderTitle = "Provider Title";
    public const string TextExtension = ".txt";
    public const string TvSeries = "TV Series";
    public const string ZeroTime = "00:00:00";
}
