// Stand-in for MisakaNetwork.TransferModels' DataProviders enumeration (not served here).
namespace MisakaNetwork.TransferModels.Enumerations;

/// <summary>
///     The providers the Misaka Network serves data for. The names match NorveRix's own
///     DataProviders, so a mapping by name carries them across.
/// </summary>
public enum DataProviders
{
    Anidb,
    AniList,
    Mal
}
