/*
 * Retrieves AniDB anime images through ImageRetrieverBase. It adds only the provider and data
 * type, and keeps its own last update date in the shared options.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

public sealed class AnidbAnimeImageBatchRetriever : ImageRetrieverBase, IBatchRetriever
{
    public AnidbAnimeImageBatchRetriever(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager,
        IGlobalCache globalCache, IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AnidbAnimeImageBatchRetriever>(), performanceManager, globalCache, storageManager)
    {
        Provider = DataProviders.Anidb;
        DataType = DataTypes.Anime;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AnidbAnimeImagesLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AnidbAnimeImagesLastUpdate = updateDate;
        // The date is written first. The container rebuild flag is then cleared only when
        // CheckIfContainerRebuildRequired reports true; otherwise the flag keeps its value.
        if (CheckIfContainerRebuildRequired()) GetOptionsFunc().AnidbAnimeImagesRebuildContainer = false;
    }
}
