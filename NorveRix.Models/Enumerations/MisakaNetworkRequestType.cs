namespace NorveRix.Models.Enumerations;

/// <summary>
///     The requests made to the Misaka Network, one per hub method.
/// </summary>
public enum MisakaNetworkRequestType
{
    GetAnimeData,
    GetImage,
    GetAnidbTitleBatch,
    BatchAnimeData,
    BatchAnimeMappingData,
    BatchCharacterData,
    BatchImageData,
    BatchSeiyuuData,
    UpdatedAnidbTitles,
    GetAnimeBatchIds,
    GetAnimeMappingIds,
    GetCharacterBatchIds,
    GetImageBatchIds,
    GetSeiyuuBatchIds,
    PushProviderAnimeMapping,
    PushProviderAnimeMappings
}
