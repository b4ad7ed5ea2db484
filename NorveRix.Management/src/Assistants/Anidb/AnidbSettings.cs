namespace NorveRix.Management.Assistants.Anidb;

public static class AnidbSettings
{
    public const string ClientId = "YOUR_ANIDB_CLIENT_ID";

    public const int ClientVersion = 1;

    /// <summary>
    /// The server address and both ports are static settings, so a run can point the client at another host.
    /// </summary>
    public static string AnidbServer { get; set; } = "api.anidb.net";

    /// <summary>
    /// The remote port and LocalPort differ by one; the local one is the port bound on this
    /// machine.
    /// </summary>
    public static int AnidbPort { get; set; } = 9000;

    public static int LocalPort { get; set; } = 9001;

    public static TimeSpan DefaultWaitTime => TimeSpan.FromSeconds(5);

    public static TimeSpan LogoutWaitTime => TimeSpan.FromSeconds(50);

    /// <summary>
    /// This value is static, so a change applies process-wide.
    /// </summary>
    public static TimeSpan TimeoutDisplayWaitTime { get; set; } = TimeSpan.FromMinutes(1);

    public static TimeSpan TotalWaitTime => TimeSpan.FromMinutes(6);
}
