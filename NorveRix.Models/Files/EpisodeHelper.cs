namespace NorveRix.Models.Files;

/// <summary>
///     One episode found in the collection, with the source of its file and its episode type.
/// </summary>
public sealed class EpisodeHelper
{
    public EpisodeHelper(int episodeNumber, string fileSource, string fileType)
    {
        EpisodeNumber = episodeNumber;
        FileSource = fileSource;
        FileType = fileType;
    }

    public int EpisodeNumber { get; set; }

    public string FileSource { get; set; }

    public string FileType { get; set; }
}
