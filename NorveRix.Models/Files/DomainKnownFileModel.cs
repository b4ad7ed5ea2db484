/*
 * Stores a file AniDB knows, with its hashes, size, release details and the episode it belongs to.
 * The parameterless constructor leaves every field at its default for later filling, while the
 * other constructor runs Update on an episode and one of its files. Update is the single place
 * that copies AniDB's data in, so both paths end in the same state.
 */
using NorveRix.Models.Anidb;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Models.Files;

/// <summary>
///     A file AniDB knows, by hash and size, with the episode it belongs to.
/// </summary>
public sealed class DomainKnownFileModel : IProviderEntity
{
    /// <summary>
    /// Leaves the strings empty, FileDetails as a fresh object and Provider and the ids at their
    /// defaults.
    /// </summary>
    public DomainKnownFileModel()
    {
    }

    /// <summary>
    ///     The known file for one of the files AniDB lists for an episode.
    /// </summary>
    public DomainKnownFileModel(AnidbEpisode episode, AnidbFileDetails file)
    {
        // Reusing Update keeps construction and refresh from drifting apart.
        Update(episode, file);
    }

    public int AnidbAnimeId { get; set; }

    public int AnidbEpisodeId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    public string Crc { get; set; } = string.Empty;

    public string Ed2K { get; set; } = string.Empty;

    public int EpisodeNumber { get; set; }

    public string EpisodeTitle { get; set; } = string.Empty;

    public string EpisodeType { get; set; } = string.Empty;

    public string Extension { get; set; } = string.Empty;

    public AnidbFileDetails FileDetails { get; set; } = new();

    public string FileSource { get; set; } = string.Empty;

    public string FileVersion { get; set; } = string.Empty;

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    /// <summary>
    /// Update leaves this unchanged, so media information read earlier survives a refresh from
    /// AniDB.
    /// </summary>
    public MediaItem? MediaInfo { get; set; }

    public DataProviders Provider { get; set; }

    public long Size { get; set; }

    public string SubGroup { get; set; } = string.Empty;

    /// <summary>
    ///     Takes the episode's and the file's details as AniDB gives them.
    /// </summary>
    public void Update(AnidbEpisode episode, AnidbFileDetails file)
    {
        // The episode's number is split into a number and a type; both feed EpisodeNumber and
        // EpisodeType below.
        var episodeNumber = new AnidbEpisodeNumber(episode.EpisodeNumber);
        AnidbAnimeId = episode.AnidbId;
        AnidbEpisodeId = episode.Id;
        AnimeTitle = episode.AnimeTitle;
        Crc = file.Crc;
        Ed2K = file.Ed2K;
        EpisodeNumber = episodeNumber.EpisodeNumber;
        EpisodeTitle = episode.EpisodeTitle;
        EpisodeType = episodeNumber.EpisodeType;
        Extension = file.Extension;
        // FileDetails is set to the given file itself, not to a copy.
        FileDetails = file;
        FileSource = file.FileSource;
        FileVersion = file.FileVersion;
        // Data taken from AniDB makes the entry a real one, even if it began as a placeholder.
        IsPlaceholder = false;
        // Local time, not UTC.
        LastUpdate = DateTime.Now;
        Provider = DataProviders.Anidb;
        Size = file.Size;
        SubGroup = file.SubgroupName;
    }
}
