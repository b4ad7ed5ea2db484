using System.ComponentModel;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     The payload of a file that is added to the collection, filled in step by step by the import flow.
/// </summary>
public interface IFileAddPayload : IFingerprintPayload, INotifyPropertyChanged
{
    AnidbImportFileDetails? AnidbFileDetails { get; set; }

    /// <summary>
    ///     Set once mapping the file's anime was tried automatically, so it is tried once per ticket.
    /// </summary>
    bool AutoMappingAttempted { get; set; }

    string AvDumpValue { get; set; }

    string BlacklistReason { get; set; }

    /// <summary>
    ///     Set while the file waits for the user to create its AniDB entry from the AVDump value.
    /// </summary>
    bool BlockForAvDump { get; set; }

    CopyProgress CopyProgress { get; }

    string Crc { get; set; }

    List<DuplicateFile> Duplicates { get; }

    string Ed2K { get; set; }

    /// <summary>
    ///     Set when the file is copied to the target of an identical file whose copy is still outstanding.
    /// </summary>
    bool FastCopy { get; set; }

    bool ForceUdpRetrieval { get; set; }

    int HashCalculationProgress { get; set; }

    DateTime HashLastUpdate { get; set; }

    /// <summary>
    ///     Where the hashes came from: "Calculated", "ACMV" or "Mapping Table".
    /// </summary>
    string HashUpdateMethod { get; set; }

    bool IsBlacklisted { get; set; }

    MediaItem? MediaInfo { get; set; }

    /// <summary>
    ///     The CRC values written in the file name, in brackets.
    /// </summary>
    List<string> PotentialCrc { get; }

    ProviderAnimeDetails? ProviderDetails { get; set; }

    string SourceFilePath { get; set; }

    TargetDetails? TargetDetails { get; set; }

    string XxHash { get; set; }

    /// <summary>
    ///     The provider episode number the file's AniDB episode maps to; null while either is unknown.
    /// </summary>
    int? ExtractEpisodeNumber();
}
