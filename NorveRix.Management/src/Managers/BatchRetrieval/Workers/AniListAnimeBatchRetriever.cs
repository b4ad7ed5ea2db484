/*
 * Anime batch retrieval for the AniList provider, built on the shared anime retriever base class.
 * The overrides below are the only code here: they set the provider, data type and content type,
 * and map the last-update date to its own slot in the options object that the batch manager gives
 * every retriever.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

/// <summary>
/// AniList anime keeps its own update date, separate from the AniDB anime date.
/// </summary>
public sealed class AniListAnimeBatchRetriever : AnimeRetrieverBase, IBatchRetriever
{
    public AniListAnimeBatchRetriever(IApiManager apiManager, ILogger logger,
        IPerformanceManager performanceManager, IAnimeCache animeCache,
        IStorageManager storageManager
    ) : base(apiManager, logger.ForContext<AniListAnimeBatchRetriever>(),
        performanceManager, animeCache, storageManager)
    {
        // Tagged is not Large, so the manager runs this in its normal passes. It runs in the first
        // ordered pass when AniList is the display provider, and with the remaining providers
        // otherwise.
        Provider = DataProviders.AniList;
        DataType = DataTypes.Anime;
        ContentType = ContentType.Tagged;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AniListAnimeLastUpdate;
    }

    /// <summary>
    /// This changes only the shared options in memory; stored settings change when the manager's
    /// persist function is called, which saves the whole object.
    /// </summary>
    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AniListAnimeLastUpdate = updateDate;
    }
}
