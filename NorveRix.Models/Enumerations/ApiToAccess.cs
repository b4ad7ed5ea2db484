namespace NorveRix.Models.Enumerations;

/// <summary>
///     The service an API ticket is sent to.
/// </summary>
public enum ApiToAccess
{
    MisakaNetwork,
    AnidbUdp
}
