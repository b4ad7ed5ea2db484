/*
 * Stores AniDB episode records through a batch repository base and links each episode to its
 * parent anime record, building a placeholder anime when none exists yet.
 * PreloadPlaceholderDataAsync fills a shared list of anime entities, PopulatePlaceholders hands
 * that list to the placeholder builder while holding the context semaphore, and
 * UnloadPlaceholderDataAsync clears it. A separate read-only query reports anime whose episodes
 * have several linked files on primary or collecting roots.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using NorveRix.Database.Anidb;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Files;
using NorveRix.Models.Anidb;
using NorveRix.Models.Enumerations;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Repository.Utilities;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Anidb;

[AutomaticContainerRegistration(typeof(IAnidbEpisodeRepository), ServiceReuse.Singleton)]
public sealed class AnidbEpisodeRepository : RepositoryBatchBase<AnidbEpisodeStorageModel, AnidbEpisode>, IAnidbEpisodeRepository
{
    /// <summary>
    /// Shared across calls because the repository is registered as a singleton; it is null until a
    /// preload runs and again after unload.
    /// </summary>
    private List<AnidbAnimeStorageModel>? _preloadedAnime;

    public AnidbEpisodeRepository(IHyperContextFactory hyperContextFactory,
        NorveRix.Settings.Interfaces.Performance.IPerformanceManager performanceManager, ILogger logger) : base(hyperContextFactory,
        performanceManager, logger.ForContext<AnidbEpisodeRepository>(), DataProviders.Anidb, DataTypes.Episode)
    {
    }

    public async Task<List<IGrouping<int, (int AnimeId, int EpisodeNumber)>>>
        RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync()
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        // Keeps episodes with more than one known file where at least one file has a user file
        // that is not an intentional duplicate on a Primary or CurrentlyCollecting root.
        // SelectMany then emits the anime id and episode number of every known file on those
        // episodes, not only the matching ones.
        var x = await GetMainStorageTable(context).AsNoTracking()
            .Where(x => x.UserKnownFiles.Count > 1 &&
                        x.UserKnownFiles.Count(z =>
                            z.UserFiles.Any(q => (!q.IntentionalDuplicate) && (q.Root.Type == RootType.Primary || q.Root.Type == RootType.CurrentlyCollecting))) >
                        0)
            .SelectMany(x => x.UserKnownFiles)
            .Select(x => new
            {
                x.AnidbAnimeId,
                x.EpisodeNumber
            })
            .Distinct()
            .ToListAsync().ConfigureAwait(false);

        // Rows such as (5,1), (5,2) and (7,1) become two groups: anime 5 with episodes 1 and 2,
        // and anime 7 with episode 1.
        return x.Select(x => (x.AnidbAnimeId, x.EpisodeNumber)).Distinct().GroupBy(x => x.Item1).ToList();
    }

    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, AnidbEpisode model,
        AnidbEpisodeStorageModel storageEntity)
    {
        return Task.CompletedTask;
    }

    protected override Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<AnidbEpisode> models)
    {
        return Task.CompletedTask;
    }

    protected override AnidbEpisodeStorageModel CreateNewEntity(AnidbEpisode model)
    {
        return new AnidbEpisodeStorageModel(model);
    }

    protected override DbSet<AnidbEpisodeStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.AnidbEpisodeStorage;
    }

    protected override IQueryable<AnidbEpisodeStorageModel> GetMainTableQueryable(DbSet<AnidbEpisodeStorageModel> dbSet)
    {
        return dbSet.AsQueryable();
    }

    protected override IQueryable<AnidbEpisodeStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        // Includes the anime so an update sees the episode's existing parent link.
        return context.AnidbEpisodeStorage.Include(x => x.AnidbAnime);
    }

    protected override async Task PopulatePlaceholders(HyperContext context, AnidbEpisode model,
        AnidbEpisodeStorageModel databaseEntity)
    {
        var contextQuery = context.AnidbAnimeStorage.Include(x => x.Episodes);
        var animeIds = new List<int> { model.AnidbId };
        IList<AnidbAnimeStorageModel> placeholders;
        try
        {
            // Serialises placeholder lookup and creation on the shared context, so parallel
            // episodes of the same anime do not each add their own anime.
            await ContextSemaphore.WaitAsync().ConfigureAwait(false);
            placeholders = await PlaceholderBuilder<AnidbAnimeStorageModel, NorveRix.Models.Anime.DomainAnime>
                .GetOrCreatePlaceholdersAsync(contextQuery, context.AnidbAnimeStorage,
                    _preloadedAnime, animeIds, _ =>
                    {
                        // Used only when the anime id is not already present; the new anime is
                        // built from the episode model.
                        return new AnidbAnimeStorageModel(model);
                    }).ConfigureAwait(false);
        }
        finally
        {
            ContextSemaphore.Release();
        }

        // Only one id was requested, so the first result is this episode's anime.
        var anime = placeholders[0];
        // Sets both sides of the link, creating the anime's episode list if it is null.
        databaseEntity.AnidbAnime = anime;
        (anime.Episodes ??= new List<AnidbEpisodeStorageModel>()).Add(databaseEntity);
    }

    private async Task PreloadAnimeAsync(HyperContext context,
        IEnumerable<AnidbEpisode> models)
    {
        // Episodes for anime 3, 3 and 8 yield ids [3, 8], which are loaded in chunks of the
        // configured batch size.
        var animeIds = models.Select(x => x.AnidbId).Distinct()
            .ToList();
        Logger.Information("Pre-loading {AnimeCount} anime entries", animeIds.Count);
        _preloadedAnime = await AssociationLoader<AnidbAnimeStorageModel, NorveRix.Models.Anime.DomainAnime>.LoadAssociatedEntriesAsync(
            context.AnidbAnimeStorage.Include(x => x.Episodes),
            animeIds, PerformanceManager.BatchSize).ConfigureAwait(false);
    }

    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<AnidbEpisode> models)
    {
        await PreloadAnimeAsync(context, models).ConfigureAwait(false);
    }

    protected override Task UnloadPlaceholderDataAsync()
    {
        // Drops the cached entities so a later batch does not reuse them.
        _preloadedAnime = null;
        return Task.CompletedTask;
    }
}
