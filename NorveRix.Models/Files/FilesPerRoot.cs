namespace NorveRix.Models.Files;

/// <summary>
///     The episodes of one anime that are found under one storage root.
/// </summary>
public sealed class FilesPerRoot
{
    public FilesPerRoot(int rootId, List<EpisodeHelper> fileDetails, int? expectedEpisodes)
    {
        RootId = rootId;
        FileDetails = fileDetails;
        ExpectedEpisodes = expectedEpisodes;
    }

    public int? ExpectedEpisodes { get; }

    public List<EpisodeHelper> FileDetails { get; }

    public int RootId { get; }
}
