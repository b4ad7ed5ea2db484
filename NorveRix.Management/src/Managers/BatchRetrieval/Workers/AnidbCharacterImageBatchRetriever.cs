/*
 * Retrieval of AniDB character images through the image retriever base class, keyed by its own
 * character image date in the shared batch options. Each date update may also clear the rebuild
 * flag that it shares with the AniDB anime and seiyuu image retrievers. Both values stay in memory
 * until the manager's persist function saves the whole options object.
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
public sealed class AnidbCharacterImageBatchRetriever : ImageRetrieverBase, IBatchRetriever
{
    public AnidbCharacterImageBatchRetriever(IApiManager apiManager, ILogger logger, IPerformanceManager performanceManager,
        IGlobalCache globalCache, IStorageManager storageManager) : base(apiManager,
        logger.ForContext<AnidbCharacterImageBatchRetriever>(), performanceManager, globalCache, storageManager)
    {
        // As an Anidb retriever, this runs in the first pass only when AniDB is the display
        // provider, and only if the base content type is not Large.
        Provider = DataProviders.Anidb;
        DataType = DataTypes.Character;
    }

    protected override DateTime? GetLastUpdateDate()
    {
        // A null value means no AniDB character image date has been stored yet.
        return GetOptionsFunc().AnidbCharacterImagesLastUpdate;
    }

    protected override void SetLastUpdateDate(DateTime updateDate)
    {
        // The date is written before the flag check, so the new date and the cleared flag are
        // saved together by the next persist.
        GetOptionsFunc().AnidbCharacterImagesLastUpdate = updateDate;
        // Clears the anime image rebuild flag, not a character-specific one, so all AniDB image
        // retrievers share a single rebuild flag.
        if (CheckIfContainerRebuildRequired()) GetOptionsFunc().AnidbAnimeImagesRebuildContainer = false;
    }
}
