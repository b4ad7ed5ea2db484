namespace NorveRix.Models.Files;

/// <summary>
///     The episodes of one anime that the collection holds, per storage root.
/// </summary>
public sealed class CollectionFileDetails
{
    public CollectionFileDetails(int? expectedEpisodes, string providerType)
    {
        ExpectedEpisodes = expectedEpisodes;
        ProviderType = providerType;
    }

    public int? ExpectedEpisodes { get; }

    /// <summary>
    ///     The anime's type at the provider (TV, MOVIE, ...).
    /// </summary>
    public string ProviderType { get; }

    public List<FilesPerRoot> RootFileDetails { get; set; } = [];
}
