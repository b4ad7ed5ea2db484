/*
 * Retrieves AniDB anime entries in batches through AnimeRetrieverBase, supplying only the
 * provider, data type and tagged content type, plus the AnidbAnimeLastUpdate date kept in the
 * shared batch retrieval options.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

public sealed class AnidbAnimeBatchRetriever : AnimeRetrieverBase, IBatchRetriever
{
    public AnidbAnimeBatchRetriever(IApiManager apiManager, ILogger logger, IAnimeCache animeCache,
        IPerformanceManager performanceManager, IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AnidbAnimeBatchRetriever>(), performanceManager, animeCache, storageManager)
    {
        Provider = DataProviders.Anidb;
        DataType = DataTypes.Anime;
        // Because it is Tagged rather than Large, it runs in the manager's regular passes at any
        // performance level.
        ContentType = ContentType.Tagged;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AnidbAnimeLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AnidbAnimeLastUpdate = updateDate;
    }
}
