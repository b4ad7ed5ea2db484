/*
 * Caches per-file last playback positions on top of CacheBase, where the cached model and the
 * stored entity are the same DomainFileLastPosition object. An episode lookup first asks the
 * last-position repository for a position id, then resolves that id through the base cache's
 * RetrieveEntryItemAsync. Resetting an anime's positions works directly on the repositories, using
 * episode ids found through the primary mappings from the anime mapping cache. Updates copy only
 * PositionInSeconds onto the cached instance, and eviction needs no cleanup.
 */
using System.ComponentModel;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using NorveRix.Management.CacheBase;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Files;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using PropertyChanged;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Caches;

/// <summary>
///     Represents a cache for managing last known positions of files.
/// </summary>
[AutomaticContainerRegistration(typeof(ILastKnownPositionCache), ServiceReuse.Singleton)]
public sealed class LastKnownPositionCache : CacheBase<DomainFileLastPosition, DomainFileLastPosition>,
    ILastKnownPositionCache, INotifyPropertyChanged
{
    /// <summary>
    /// Used only by ResetWatchPositionForAnimeAsync to find the mappings of an anime.
    /// </summary>
    private readonly IAnimeMappingCache _animeMappingCache;

    /// <summary>
    ///     Initializes a new instance of the
    ///     <see cref="LastKnownPositionCache" /> class.
    /// </summary>
    /// <param name="repositoryManager">The repository manager.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="providerManager">The provider manager.</param>
    /// <param name="performanceManager">The performance manager.</param>
    /// <param name="animeMappingCache">The anime mapping cache.</param>
    public LastKnownPositionCache(IRepositoryManager repositoryManager, ILogger logger,
        IProviderManager providerManager, IPerformanceManager performanceManager,
        IAnimeMappingCache animeMappingCache) : base(performanceManager.CacheEvictionDuration, repositoryManager,
        logger.ForContext<LastKnownPositionCache>(), providerManager, performanceManager)
    {
        _animeMappingCache = animeMappingCache;
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public string CacheDescription => "Handles the caching of the last known position for files";

    /// <inheritdoc />
    public string CacheName => "Last Known Position";

    /// <inheritdoc />
    public async Task<DomainFileLastPosition?> GetLastKnownPositionByAnidbFileIdAsync(int episodeId)
    {
        // The argument is passed to the repository as an episode id; a null result means no
        // position is stored for it.
        var positionId = await RepositoryManager.RetrieveLastPositionRepository()
            .GetPositionIdForEpisodeIdAsync(episodeId);
        // The position is resolved through the base cache by its own id, not by the episode id.
        if (positionId != null) return await RetrieveEntryItemAsync(positionId.Value).ConfigureAwait(false);

        // Reached when the repository knows no position for the episode.
        return null;
    }

    public async Task ResetWatchPositionForAnimeAsync(int providerId)
    {
        var kfRepo = RepositoryManager.RetrieveKnownFileRepository();
        var lastRepo = RepositoryManager.RetrieveLastPositionRepository();
        // Only primary mappings are kept, so episodes reachable only through non-primary mappings
        // keep their positions.
        var mappings = (await _animeMappingCache.GetMappingsForAnimeAsync(providerId).ConfigureAwait(false))
            .Where(x => x.DomainAnimeMapping.PrimaryMapping);

        // Each primary mapping is handled in turn, with one known-file query and one reset per
        // mapping.
        foreach (var mapping in mappings.Select(x => x.DomainAnimeMapping))
        {
            // The AniDB episodes of every episode mapping narrow the known-file lookup below.
            var aniDbEpisodes = mapping.EpisodeMappings.Select(x => x.AniDbEpisode).ToList();
            
            // A mapping without an AniDB id or episode type is skipped, because the known-file
            // query needs both.
            if (mapping?.AnidbId != null && mapping.AnidbEpisodeType != null)
            {
                var episodeIds = await kfRepo
                    .GetEpisodeIdsForAnimeAsync(mapping.AnidbId.Value, mapping.AnidbEpisodeType, aniDbEpisodes)
                    .ConfigureAwait(false);
                
                // Clears the stored positions for every episode id the known-file repository
                // returned for this mapping.
                await lastRepo.ResetLastKnownPositionsAsync(episodeIds).ConfigureAwait(false);
            }
        }
    }

    /// <inheritdoc />
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
    }

    /// <inheritdoc />
    protected override DomainFileLastPosition CreateNewModel(DomainFileLastPosition entry)
    {
        // Model and entity share a type, so the repository instance is cached as is.
        return entry;
    }

    /// <inheritdoc />
    protected override IBatchRepository<DomainFileLastPosition> GetRepository(DataProviders provider)
    {
        // The provider is ignored; positions come from the same repository for every provider.
        return RepositoryManager.RetrieveLastPositionRepository();
    }

    /// <inheritdoc />
    protected override Task UpdateEntryAsync(DomainFileLastPosition cacheEntry, DomainFileLastPosition updateEntry)
    {
        // Only the position is copied, so other fields of the cached instance keep their
        // first-loaded values.
        cacheEntry.PositionInSeconds = updateEntry.PositionInSeconds;

        return Task.CompletedTask;
    }
}
