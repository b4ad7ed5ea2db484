/*
 * Holds the hub method names that requests send. Each constant is produced by nameof from its own
 * name, so renaming a constant also changes the method name that goes over the wire.
 */
namespace NorveRix.Management.Managers.Api;

/// <summary>
/// The names of the Misaka Network hub methods the requests invoke.
/// </summary>
internal static class MisakaNetworkRequestStrings
{
    /// <summary>
    /// The Push names send mappings, singly or as a batch. The Retrieve names fetch single entries
    /// or images, batches, or updated ids and titles.
    /// </summary>
    public const string PushMapping = nameof(PushMapping);
    public const string PushMappingBatch = nameof(PushMappingBatch);
    public const string RetrieveAnidbEntry = nameof(RetrieveAnidbEntry);
    public const string RetrieveAnimeBatch = nameof(RetrieveAnimeBatch);
    public const string RetrieveAnimeMappingBatch = nameof(RetrieveAnimeMappingBatch);
    public const string RetrieveCharacterBatch = nameof(RetrieveCharacterBatch);
    public const string RetrieveImage = nameof(RetrieveImage);
    public const string RetrieveImageBatch = nameof(RetrieveImageBatch);
    public const string RetrieveSeiyuuBatch = nameof(RetrieveSeiyuuBatch);
    public const string RetrieveUpdatedAnimeMappingIds = nameof(RetrieveUpdatedAnimeMappingIds);
    public const string RetrieveUpdatedCharacterIds = nameof(RetrieveUpdatedCharacterIds);
    public const string RetrieveUpdatedIds = nameof(RetrieveUpdatedIds);
    public const string RetrieveUpdatedImageIds = nameof(RetrieveUpdatedImageIds);
    public const string RetrieveUpdatedSeiyuuIds = nameof(RetrieveUpdatedSeiyuuIds);
    public const string RetrieveUpdatedTitleIds = nameof(RetrieveUpdatedTitleIds);
    public const string RetrieveUpdatedTitles = nameof(RetrieveUpdatedTitles);
}
