/*
 * Retrieves AniList character images in batches, leaving fetching and storing to
 * ImageRetrieverBase. This class sets only the provider and data type, and reads and writes
 * AniListCharacterImageLastUpdate in the shared batch retrieval options. That date is separate
 * from the character data date, so image and data retrieval track their progress independently.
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
public sealed class AniListCharacterImageRetriever : ImageRetrieverBase, IBatchRetriever
{
    public AniListCharacterImageRetriever(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager,
        IGlobalCache globalCache, IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AniListCharacterImageRetriever>(),
        performanceManager, globalCache, storageManager)
    {
        Provider = DataProviders.AniList;
        DataType = DataTypes.Character;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AniListCharacterImageLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AniListCharacterImageLastUpdate = updateDate;
    }
}
