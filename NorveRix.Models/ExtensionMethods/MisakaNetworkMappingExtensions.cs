using NorveRix.Models.Enumerations;
using MisakaNetworkProviders = MisakaNetwork.TransferModels.Enumerations.DataProviders;
using UnifiedType = MisakaNetwork.TransferModels.Enumerations.UnifiedType;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Translates providers and data types between NorveRix and the Misaka Network.
/// </summary>
public static class MisakaNetworkMappingExtensions
{
    public static DataProviders MapFromMisakaNetworkProvider(this MisakaNetworkProviders provider)
    {
        return provider switch
        {
            MisakaNetworkProviders.Anidb => DataProviders.Anidb,
            MisakaNetworkProviders.AniList => DataProviders.AniList,
            MisakaNetworkProviders.Mal => DataProviders.Mal,
            _ => throw new ArgumentOutOfRangeException(nameof(provider), provider, null)
        };
    }

    /// <summary>
    ///     The Misaka Network knows no user provider; it throws for <see cref="DataProviders.User" />.
    /// </summary>
    public static MisakaNetworkProviders MapToMisakaNetworkProvider(this DataProviders provider)
    {
        return provider switch
        {
            DataProviders.Anidb => MisakaNetworkProviders.Anidb,
            DataProviders.AniList => MisakaNetworkProviders.AniList,
            DataProviders.Mal => MisakaNetworkProviders.Mal,
            _ => throw new ArgumentOutOfRangeException(nameof(provider), provider, null)
        };
    }

    /// <summary>
    ///     The Misaka Network holds anime, characters and seiyuu; any other data type throws.
    /// </summary>
    public static UnifiedType MapToUnifiedType(this DataTypes dataType)
    {
        return dataType switch
        {
            DataTypes.Anime => UnifiedType.Anime,
            DataTypes.Character => UnifiedType.Character,
            DataTypes.Seiyuu => UnifiedType.Seiyuu,
            _ => throw new ArgumentOutOfRangeException(nameof(dataType), dataType, null)
        };
    }
}
