/*
 * Carries the state of one file as it moves through the add flow, with one property per result the
 * steps produce, such as hashes, media info, AniDB and provider details and the copy target. The
 * constructor gathers candidate CRCs from the file name. ExtractEpisodeNumber combines the AniDB
 * file details with the provider mapping to turn an AniDB episode number into the provider's
 * episode number.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Interfaces;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Models.FileProcessing.ImportFlow.Payloads;

/// <summary>
///     The payload of a file that is added to the collection.
/// </summary>
public sealed partial class FileAddPayload : IFileAddPayload
{
    public FileAddPayload(string sourceFilePath)
    {
        SourceFilePath = sourceFilePath;
        // Only the file name is searched, not the folders; group 1 is the eight hex digits without
        // brackets, so "Show 01 [ABCD1234].mkv" gives ["ABCD1234"], and a name with no such group
        // gives an empty list.
        PotentialCrc = CrcInFileName().Matches(Path.GetFileName(sourceFilePath)).Select(x => x.Groups[1].Value).ToList();
    }

    public AnidbImportFileDetails? AnidbFileDetails { get; set; }

    public bool AutoMappingAttempted { get; set; }

    public string AvDumpValue { get; set; } = string.Empty;

    public string BlacklistReason { get; set; } = string.Empty;

    public bool BlockForAvDump { get; set; }

    public CopyProgress CopyProgress { get; } = new();

    public string Crc { get; set; } = string.Empty;

    public List<DuplicateFile> Duplicates { get; } = [];

    public string Ed2K { get; set; } = string.Empty;

    public bool FastCopy { get; set; }

    public long FileSize { get; set; }

    public string Fingerprint { get; set; } = string.Empty;

    public bool ForceUdpRetrieval { get; set; }

    public int HashCalculationProgress { get; set; }

    public DateTime HashLastUpdate { get; set; }

    public string HashUpdateMethod { get; set; } = string.Empty;

    public bool IsBlacklisted { get; set; }

    public MediaItem? MediaInfo { get; set; }

    public List<string> PotentialCrc { get; }

    public ProviderAnimeDetails? ProviderDetails { get; set; }

    public string SourceFilePath { get; set; }

    public TargetDetails? TargetDetails { get; set; }

    public string XxHash { get; set; } = string.Empty;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Places the AniDB episode in the mapping's AniDB episode range ("5", "1-12" or the open "1-&amp;") and
    ///     returns the provider episode at the same place in the provider range.
    /// </summary>
    public int? ExtractEpisodeNumber()
    {
        // Both the AniDB file details and the provider mapping must be set; until those steps have
        // filled them, no episode can be derived.
        if (AnidbFileDetails is null || ProviderDetails is null)
        {
            return null;
        }

        var anidbRange = ParseRange(ProviderDetails.Mapping.AnidbEpisodes);
        var providerRange = ParseRange(ProviderDetails.Mapping.ProviderEpisodes);
        if (anidbRange is null || providerRange is null)
        {
            return null;
        }

        var episode = AnidbFileDetails.EpisodeNumber;
        // An open range has no end, so int.MaxValue stands in for it and any episode at or above
        // the start is accepted.
        if (episode < anidbRange.Value.Start || episode > (anidbRange.Value.End ?? int.MaxValue))
        {
            return null;
        }

        // The offset from the AniDB start is carried over to the provider start: with AniDB
        // "1-12", provider "13-24" and episode 5, the result is 13 + 5 - 1 = 17.
        return providerRange.Value.Start + episode - anidbRange.Value.Start;
    }

    [GeneratedRegex(@"\[([0-9A-Fa-f]{8})\]")]
    private static partial Regex CrcInFileName();

    /// <summary>
    ///     The start and end of an episode range; the end is null for an open range.
    /// </summary>
    private static (int Start, int? End)? ParseRange(string range)
    {
        // "5" splits into one part and gives (5, 5); "1-12" gives (1, 12); "1-&" keeps start 1,
        // and because "&" does not parse, the end is null. A first part that is not a number gives
        // null for the whole range.
        var parts = range.Split('-');
        if (!int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var start))
        {
            return null;
        }

        if (parts.Length == 1)
        {
            return (start, start);
        }

        return int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var end)
            ? (start, end)
            : (start, null);
    }
}
