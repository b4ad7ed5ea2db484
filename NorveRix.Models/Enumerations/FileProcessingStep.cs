namespace NorveRix.Models.Enumerations;

/// <summary>
///     The steps of the import flow, each done by one ticket processor, in the order a ticket goes through them.
/// </summary>
public enum FileProcessingStep
{
    RootScan,
    Fingerprint,
    Blacklist,
    Duplicates,
    Hashing,
    MediaInfo,
    AvDump,
    Udp,
    ProviderMappingLookup,
    ProviderTags,
    RenameFile,
    Copy,
    AnidbDataUpload,
    PostCopyHash,
    AnidbLookup,
    Delete
}
