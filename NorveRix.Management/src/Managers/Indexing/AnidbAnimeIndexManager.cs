/*
 * Feeds AniDB anime records into the common index-building base class, naming the index "AniDB
 * anime" for that base. A complete rebuild first gathers every stored id, fetches those records in
 * a single batch, and keeps only usable ones. Targeted refreshes load one id or a given id list
 * through the same repository. Title searches are delegated to the repository. Its Provider and
 * DataType values let the factory select it over the AniList manager, which shares the Anime type.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.Managers.Indexing.Base;
using NorveRix.Models.Enumerations;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;
using VaraniumSharp.Interfaces.Wrappers;

namespace NorveRix.Management.Managers.Indexing;

public sealed class AnidbAnimeIndexManager : IndexManagerBase, IIndexManager
{
    private readonly IAnidbAnimeRepository _anidbAnimeRepository;

    public AnidbAnimeIndexManager(ILogger logger, IFeedbackManager feedbackManager, ISettingManager settingManager,
        IPerformanceManager performanceManager, IDirectoryWrapper directoryWrapper, IFileWrapper fileWrapper,
        DataPathHelper dataPathHelper, IAnidbAnimeRepository anidbAnimeRepository)
        : base(logger, feedbackManager, settingManager, performanceManager, directoryWrapper, fileWrapper,
              dataPathHelper, "AniDB anime")
    {
        _anidbAnimeRepository = anidbAnimeRepository;
        DataType = DataTypes.Anime;
        // Together with DataType, this provider value is the key that IndexManagerFactory compares
        // against the requested provider and type.
        Provider = DataProviders.Anidb;
        IndexDescription = "Search index for AniDB anime titles";
    }

    public DataTypes DataType { get; }

    public string IndexDescription { get; }

    public DataProviders Provider { get; }

    protected override async Task<List<IndexItem>> GetAllItemsToIndexAsync()
    {
        var availableIds = await GetIdsOfEntriesToIndexAsync()
            .ConfigureAwait(false);
        
        var allAnime = await _anidbAnimeRepository.GetBatchAsync(availableIds)
            .ConfigureAwait(false);

        // Records with an id of zero or less, or with no title, are dropped, and the rest are
        // ordered by ascending id. For example, ids 12, -1 and 5 with titles yield 5 then 12.
        return allAnime
            .Where(x => x.Id > 0 && !string.IsNullOrEmpty(x.Title))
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
        var show = await _anidbAnimeRepository.GetByIdAsync(id)
            .ConfigureAwait(false);

        // A missing show leads to null here instead of an item.
        return show?.ConvertToIndexItem();
    }

    protected override async Task<List<int>> GetIdsOfEntriesToIndexAsync()
    {
        // The ids are materialised into a list.
        return (await _anidbAnimeRepository.GetAllIdsAsync()
                .ConfigureAwait(false))
            .ToList();
    }
    
    protected override async Task<List<IndexItem>> GetItemsToIndexByIdAsync(List<int> ids)
    {
        var batch = await _anidbAnimeRepository.GetBatchAsync(ids)
            .ConfigureAwait(false);

        // Every record in the batch is converted, with no id or title filtering.
        return batch.Select(x => x.ConvertToIndexItem())
            .ToList();
    }

    protected override async Task<List<int>> SingleLetterSearchAsync(string searchTerm)
    {
        // The repository's title match decides which shows match the term.
        return await _anidbAnimeRepository.GetShowsByTitleMatchAsync(searchTerm)
            .ConfigureAwait(false);
    }
}
