/*
 * Retrieval of AniDB seiyuu images through the image retriever base class, with its own
 * last-update slot in the shared batch options. Updating that date can also switch off the rebuild
 * flag that it shares with the AniDB anime and character image retrievers. Both changes are held
 * on the options object the manager shares until that object is persisted.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

[ExcludeFromCodeCoverage(Justification = "Base class is covered in the anime image batch retriever")]
public sealed class AnidbSeiyuuImageBatchRetriever : ImageRetrieverBase, IBatchRetriever
{
    public AnidbSeiyuuImageBatchRetriever(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager,
        IGlobalCache globalCache, IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AnidbSeiyuuImageBatchRetriever>(), performanceManager, globalCache, storageManager)
    {
        // The manager filters and sorts on Provider and DataType. With Anidb as provider, this
        // runs in the first pass only when AniDB is on display and the base content type is not
        // Large.
        Provider = DataProviders.Anidb;
        DataType = DataTypes.Seiyuu;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        // A null value means no seiyuu image date has been stored yet.
        return GetOptionsFunc().AnidbSeiyuuImagesLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AnidbSeiyuuImagesLastUpdate = updateDate;
        // Clears the same shared anime image rebuild flag that the anime and character image
        // retrievers use.
        if (CheckIfContainerRebuildRequired()) GetOptionsFunc().AnidbAnimeImagesRebuildContainer = false;
    }
}
