// Stand-in for MisakaNetwork.TransferModels' IUnifiedHubClient (not served here).
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Unified;

namespace MisakaNetwork.TransferModels.Interfaces;

/// <summary>
///     The methods the UnifiedHub calls on a connected client to push updated data.
/// </summary>
public interface IUnifiedHubClient
{
    Task AnidbTitleUpdate(AnidbAnimeTitles updatedTitle);

    Task AnimeMappingsUpdated(List<UnifiedAnimeMapping> updatedMappingData);

    Task AnimeMappingUpdated(UnifiedAnimeMapping updatedMappingData);

    Task AnimeUpdate(UnifiedAnimeData updatedAnime);

    Task CharacterUpdate(UnifiedCharacterData updatedCharacter);

    Task SeiyuuUpdate(UnifiedSeiyuuData updatedSeiyuuData);
}
