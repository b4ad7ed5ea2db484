/*
 * Holds the AniDB account, AvDump credentials, session key and feature switches as one persisted
 * settings object; the constructor starts every string empty rather than null.
 */
using System.Text.Json.Serialization;

namespace NorveRix.Management.Assistants.Anidb;

public sealed class AnidbSecureOptions
{
    public AnidbSecureOptions()
    {
        Username = string.Empty;
        Password = string.Empty;
        AvDumpUsername = string.Empty;
        AvDumpPassword = string.Empty;
        SessionKey = string.Empty;
    }

    public bool AddToList { get; set; }

    public string AvDumpPassword { get; set; }

    public string AvDumpUsername { get; set; }

    public bool CredentialsProvided { get; set; }

    public bool GenerateAvDump { get; set; }

    public string Password { get; set; }

    public string SessionKey { get; set; }

    /// <summary>
    /// Marked JsonIgnore so the setting key is not written into the stored settings value.
    /// </summary>
    [JsonIgnore]
    public static string SettingName => "AnidbSecureOptions";

    public bool SyncFiles { get; set; }

    public bool UseAvDump { get; set; }

    public string Username { get; set; }
}
