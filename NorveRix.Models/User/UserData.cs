using System.ComponentModel;
using VaraniumSharp.Interfaces.Caching;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.User;

/// <summary>
///     The user's own data for one anime of one provider: watch status, progress and score.
/// </summary>
public sealed class UserData : IProviderEntity, ICacheEntry, INotifyPropertyChanged
{
    public UserData()
    {
    }

    public UserData(int providerId, DataProviders provider)
    {
        ProviderId = providerId;
        Provider = provider;
    }

    /// <summary>
    ///     The anime's airing status at the provider.
    /// </summary>
    public string AiringStatus { get; set; } = string.Empty;

    public CollectionFileDetails CollectionFileDetails { get; set; } = new(null, string.Empty);

    /// <summary>
    ///     The kind of file collection the user set for the anime, one of <see cref="FileCollectionTypeEnum" />.
    /// </summary>
    public string? CollectionFileType { get; set; } = FileCollectionTypeEnum.Normal;

    public WatchStatus CurrentWatchStatus { get; set; }

    /// <summary>
    ///     The distinct episodes the collection holds on any root.
    /// </summary>
    public int EpisodesInCollection => CollectionFileDetails.RootFileDetails
        .SelectMany(x => x.FileDetails)
        .Select(x => x.EpisodeNumber)
        .Distinct()
        .Count();

    /// <summary>
    ///     The episodes the collection holds against those expected, e.g. "10/12"; "?" while the count is unknown.
    /// </summary>
    public string EpisodeDetails =>
        $"{EpisodesInCollection}/{(ExpectedEpisodes ?? CollectionFileDetails.ExpectedEpisodes)?.ToString() ?? "?"}";

    public int EpisodesWatched { get; set; }

    public int? ExpectedEpisodes { get; set; }

    /// <summary>
    ///     Complete once the collection holds the expected episodes. Short of that, an anime that still airs or
    ///     whose episode count is unknown is incomplete, and any other is missing episodes.
    /// </summary>
    public FileState FileState =>
        EpisodesInCollection >= (ExpectedEpisodes ?? CollectionFileDetails.ExpectedEpisodes)
            ? FileState.Complete
            : AiringStatus.IsOngoing() || (ExpectedEpisodes ?? CollectionFileDetails.ExpectedEpisodes) is null
                ? FileState.Incomplete
                : FileState.Missing;

    public DateTime? FinishedWatching { get; set; }

    public int Id { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider { get; set; }

    public int ProviderId { get; set; }

    /// <summary>
    ///     The anime's type at the provider (TV, MOVIE, ...).
    /// </summary>
    public string ProviderType { get; set; } = string.Empty;

    public DateTime? StartedWatching { get; set; }

    public int TimesWatched { get; set; }

    /// <summary>
    ///     Where the collection's files come from: NoFiles without files, Multi for several sources, Unknown for a
    ///     source no member names ("Blu-ray" reads as BluRay).
    /// </summary>
    public Sources Source
    {
        get
        {
            var sources = CollectionFileDetails.RootFileDetails.SelectMany(x => x.FileDetails)
                .Select(x => x.FileSource.Replace("-", string.Empty).Replace(" ", string.Empty))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return sources.Count switch
            {
                0 => Sources.NoFiles,
                1 => Enum.TryParse<Sources>(sources[0], true, out var source) ? source : Sources.Unknown,
                _ => Sources.Multi
            };
        }
    }

    public double UserScore { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Counts a file of the episode on the root.
    /// </summary>
    public void AddRootFile(int episodeNumber, string source, int rootId, string episodeType)
    {
        var rootFiles = CollectionFileDetails.RootFileDetails.Find(x => x.RootId == rootId);
        if (rootFiles == null)
        {
            rootFiles = new FilesPerRoot(rootId, [], CollectionFileDetails.ExpectedEpisodes);
            CollectionFileDetails.RootFileDetails.Add(rootFiles);
        }

        rootFiles.FileDetails.Add(new EpisodeHelper(episodeNumber, source, episodeType));
        LastUpdate = DateTime.Now;
        RaiseCollectionFilesChanged();
    }

    /// <summary>
    ///     Stops counting one file of the episode on the root; a root left without files is dropped.
    /// </summary>
    public void RemoveRootFile(int episodeNumber, int rootId)
    {
        var rootFiles = CollectionFileDetails.RootFileDetails.Find(x => x.RootId == rootId);
        var file = rootFiles?.FileDetails.Find(x => x.EpisodeNumber == episodeNumber);
        if (rootFiles == null || file == null)
        {
            return;
        }

        rootFiles.FileDetails.Remove(file);
        if (rootFiles.FileDetails.Count == 0)
        {
            CollectionFileDetails.RootFileDetails.Remove(rootFiles);
        }

        LastUpdate = DateTime.Now;
        RaiseCollectionFilesChanged();
    }

    /// <summary>
    ///     Takes the anime's episode count, type and airing status; true when any of them changed.
    /// </summary>
    public bool UpdateFromAnime(DomainAnime anime)
    {
        if (ExpectedEpisodes == anime.Episodes && ProviderType == anime.Type && AiringStatus == anime.Status)
        {
            return false;
        }

        ExpectedEpisodes = anime.Episodes;
        ProviderType = anime.Type;
        AiringStatus = anime.Status;
        LastUpdate = DateTime.Now;
        return true;
    }

    /// <summary>
    ///     The values worked out from the collection's files change with them.
    /// </summary>
    private void RaiseCollectionFilesChanged()
    {
        foreach (var propertyName in new[] { nameof(EpisodesInCollection), nameof(EpisodeDetails), nameof(FileState), nameof(Source) })
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
