using NorveRix.Models.Anidb;
using NorveRix.Models.Files;

namespace NorveRix.Models.FileProcessing.Payloads.Components;

/// <summary>
///     What AniDB knows of a file that is being imported: its anime, episode and list entry.
/// </summary>
public sealed class AnidbImportFileDetails
{
    /// <summary>
    ///     Details of a file already known in the database.
    /// </summary>
    public AnidbImportFileDetails(DomainKnownFileModel knownFile, AnidbEpisode episode)
        : this(episode, knownFile.FileDetails)
    {
        AnidbId = knownFile.AnidbAnimeId;
        SubGroup = knownFile.SubGroup;
        FileSource = knownFile.FileSource;
        FileId = episode.Files.FindIndex(x => x.Ed2K.Equals(knownFile.Ed2K, StringComparison.OrdinalIgnoreCase)
                                              && x.Size == knownFile.Size);
    }

    /// <summary>
    ///     Details of one of the files AniDB lists for the episode.
    /// </summary>
    public AnidbImportFileDetails(AnidbEpisode episode, AnidbFileDetails file)
    {
        var episodeNumber = new AnidbEpisodeNumber(episode.EpisodeNumber);
        AnidbEpisode = episode;
        AnidbId = episode.AnidbId;
        AnidbTitle = episode.AnimeTitle;
        EpisodeNumber = episodeNumber.EpisodeNumber;
        EpisodeType = episodeNumber.EpisodeType;
        FileId = episode.Files.IndexOf(file);
        FileSource = file.FileSource;
        MyListDate = file.MyListDate;
        MyListId = file.MyListId;
        SubGroup = file.SubgroupName;
    }

    public AnidbEpisode AnidbEpisode { get; }

    public int AnidbId { get; }

    public string AnidbTitle { get; }

    public int EpisodeNumber { get; }

    public string EpisodeType { get; }

    /// <summary>
    ///     Position of the file in the episode's <see cref="AnidbEpisode.Files" />; -1 when it is not listed there.
    /// </summary>
    public int FileId { get; }

    public string FileSource { get; }

    public DateTime MyListDate { get; }

    public int? MyListId { get; }

    public string SubGroup { get; }
}
