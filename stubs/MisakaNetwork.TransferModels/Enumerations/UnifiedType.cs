// Stand-in for MisakaNetwork.TransferModels' unified data type enumeration (not served here).
namespace MisakaNetwork.TransferModels.Enumerations;

/// <summary>
///     The kinds of entry an image request names. The names match NorveRix's DataTypes, so a
///     mapping by name carries them across.
/// </summary>
public enum UnifiedType
{
    Anime,
    Character,
    Seiyuu
}
