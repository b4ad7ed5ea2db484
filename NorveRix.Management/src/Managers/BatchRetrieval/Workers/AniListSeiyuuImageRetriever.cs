/*
 * Configures the image retriever base for AniList seiyuu images. It fixes Provider and DataType
 * for every request and cache lookup, and keeps its own last-update date in the
 * AniListSeiyuuImageLastUpdate option, so that date advances independently of the seiyuu data
 * retriever. All fetching, filtering and chunked storage come from the base classes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.BatchRetrieval.BaseClasses;
using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Performance;
using Serilog;

namespace NorveRix.Management.Managers.BatchRetrieval.Workers;

[ExcludeFromCodeCoverage(Justification = "Base class is covered in the anime image batch retriever")]
public class AniListSeiyuuImageRetriever : ImageRetrieverBase, IBatchRetriever
{
    public AniListSeiyuuImageRetriever(NorveRix.Management.Interfaces.Managers.IApiManager apiManager,
        ILogger logger,
        IPerformanceManager performanceManager,
        NorveRix.Management.Interfaces.Caches.IGlobalCache globalCache,
        NorveRix.Management.Interfaces.Managers.IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AniListSeiyuuImageRetriever>(), performanceManager, globalCache, storageManager)
    {
        Provider = DataProviders.AniList;
        DataType = DataTypes.Seiyuu;
    }
    
    protected override DateTime? GetLastUpdateDate()
    {
        return GetOptionsFunc.Invoke().AniListSeiyuuImageLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        // Only set on the options object; the base loop persists it after a successful run.
        GetOptionsFunc.Invoke().AniListSeiyuuImageLastUpdate = updateDate;
    }
}
