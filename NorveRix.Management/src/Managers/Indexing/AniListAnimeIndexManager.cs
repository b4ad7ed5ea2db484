/*
 * Supplies AniList anime entries to the shared indexing base class, which receives the logger,
 * feedback, settings, performance, file-system and data-path services along with a display name.
 * Each override reads from the AniList anime repository and converts the records to IndexItem
 * values. A full build calls GetIdsOfEntriesToIndexAsync for every known id, then loads all of
 * them in one batch. Partial updates use GetDetailsForIdAsync or GetItemsToIndexByIdAsync, and
 * SingleLetterSearchAsync hands its term to the repository's title match.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.Managers.Indexing.Base;
using NorveRix.Models.Enumerations;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;
using VaraniumSharp.Interfaces.Wrappers;

namespace NorveRix.Management.Managers.Indexing;

public class AniListAnimeIndexManager : IndexManagerBase, IIndexManager
{
    private readonly IAniListAnimeRepository _aniListAnimeRepository;

    public AniListAnimeIndexManager(ILogger logger, IFeedbackManager feedbackManager, ISettingManager settingManager,
        IPerformanceManager performanceManager, IDirectoryWrapper directoryWrapper, IFileWrapper fileWrapper,
        DataPathHelper dataPathHelper, IAniListAnimeRepository aniListAnimeRepository)
        : base(logger, feedbackManager, settingManager, performanceManager, directoryWrapper, fileWrapper, dataPathHelper,
              "AniList anime")
    {
        _aniListAnimeRepository = aniListAnimeRepository;
        // This DataType and Provider pair is what IndexManagerFactory compares when it picks a
        // manager, so it must differ from every other registered manager's pair.
        DataType = DataTypes.Anime;
        Provider = DataProviders.AniList;
        IndexDescription = "Search index for AniList anime titles";
    }

    public DataTypes DataType { get; }

    public string IndexDescription { get; }

    public DataProviders Provider { get; }

    protected override async Task<List<IndexItem>> GetAllItemsToIndexAsync()
    {
        var availableIds = await GetIdsOfEntriesToIndexAsync()
            .ConfigureAwait(false);
        
        var allAnime = await _aniListAnimeRepository.GetBatchAsync(availableIds)
            .ConfigureAwait(false);

        // A full build skips records with a non-positive id or an empty title and sorts the rest
        // by id. For example, ids 7, 0 and 3 (all titled) give 3 then 7. GetItemsToIndexByIdAsync
        // maps every returned record without this filter.
        return allAnime.Where(x => x.Id > 0 && !string.IsNullOrEmpty(x.Title))
            .OrderBy(x => x.Id)
            .Select(x => new IndexItem
            {
                Id = x.Id,
                Title = x.Title,
                AlternativeTitles = x.OtherTitles.GetAllTitles(),
                Genres = x.Genres
            })
            .ToList();
    }

    protected override async Task<IndexItem?> GetDetailsForIdAsync(int id)
    {
        var show = await _aniListAnimeRepository.GetByIdAsync(id)
            .ConfigureAwait(false);

        // Yields null when the repository returns no show, so an unknown id produces no item.
        return show?.ConvertToIndexItem();
    }

    protected override async Task<List<int>> GetIdsOfEntriesToIndexAsync()
    {
        // The repository's id collection is copied into a list to match the base signature.
        return (await _aniListAnimeRepository.GetAllIdsAsync()
                .ConfigureAwait(false))
            .ToList();
    }

    protected override async Task<List<IndexItem>> GetItemsToIndexByIdAsync(List<int> ids)
    {
        var batch = await _aniListAnimeRepository.GetBatchAsync(ids)
            .ConfigureAwait(false);

        return batch.Select(x => x.ConvertToIndexItem())
            .ToList();
    }

    protected override async Task<List<int>> SingleLetterSearchAsync(string searchTerm)
    {
        // The term is passed through unchanged, and the ids of matching shows come back as a list.
        return await _aniListAnimeRepository.GetShowsByTitleMatchAsync(searchTerm)
            .ConfigureAwait(false);
    }
}
