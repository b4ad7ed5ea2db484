/*
 * Image retrieval for AniList anime, with all the fetching logic left to the image retriever base
 * class. This class supplies the provider, the data type and a date slot of its own. It reads and
 * writes that slot on the single options object that the batch manager shares with every
 * retriever.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

/// <summary>
/// Only the update date is overridden; the rebuild flag used by the AniDB image retrievers is never
/// touched here.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Base class is covered in the anime image batch retriever")]
public class AniListAnimeImageRetriever : ImageRetrieverBase, IBatchRetriever
{
    public AniListAnimeImageRetriever(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager,
        IGlobalCache globalCache, IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AniListAnimeImageRetriever>(),
        performanceManager, globalCache, storageManager)
    {
        // No ContentType is set here, so the value from the base class decides which of the
        // manager's passes picks this retriever up.
        Provider = DataProviders.AniList;
        DataType = DataTypes.Anime;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc().AniListAnimeImageLastUpdate;
    }

    /// <summary>
    /// Writes only the AniList anime image date; the AniList anime data date set by the anime batch
    /// retriever is a separate field.
    /// </summary>
    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        GetOptionsFunc().AniListAnimeImageLastUpdate = updateDate;
    }
}
