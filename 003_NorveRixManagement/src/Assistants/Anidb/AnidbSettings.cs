namespace NorveRix.Management.Assistants.Anidb;

internal static class AnidbSettings
{
    public const string ClientId = "YOUR_ANIDB_CLIENT_ID";

    public const int ClientVersion = 1;

    public const string AnidbServer = "api.anidb.net";

    /// <summary>
    /// The remote port and LocalPort differ by one; the local one is the port bound on this
    /// machine.
    /// </summary>
    public const int AnidbPort = 9000;

    public const int LocalPort = 9001;

    public static TimeSpan DefaultWaitTime => TimeSpan.FromSeconds(5);

    public static TimeSpan LogoutWaitTime => TimeSpan.FromSeconds(50);

    /// <summary>
    /// This is the only settable value and it is static, so a change applies process-wide.
    /// </summary>
    public static TimeSpan TimeoutDisplayWaitTime { get; set; } = TimeSpan.FromMinutes(1);

    public static TimeSpan TotalWaitTime => TimeSpan.FromMinutes(6);
}
