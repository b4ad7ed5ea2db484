using NorveRix.Database.Anidb;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Repository.Utilities;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using N.EntityFrameworkCore.Extensions;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Anidb;

/// <summary>
/// Provides data access and management functionality for Anidb Character.
/// </summary>
[AutomaticContainerRegistration(typeof(IAnidbCharacterRepository), ServiceReuse.SingleRequest)]
public sealed class AnidbCharacterRepository : RepositoryFavoriteBase<AnidbCharacterStorageModel, DomainCharacter>, IAnidbCharacterRepository
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AnidbCharacterRepository"/> class with the specified context
    /// factory,
    /// performance manager, and logger.
    /// </summary>
    /// <param name="hyperContextFactory">The factory used to create instances of <see cref="HyperContext"/> for data access.</param>
    /// <param name="performanceManager">The manager responsible for handling performance-related operations and monitoring.</param>
    /// <param name="logger">The logger instance used to log operational information and errors.</param>
    public AnidbCharacterRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager, ILogger logger)
        : base(hyperContextFactory, performanceManager, logger.ForContext<AnidbCharacterRepository>(), DataProviders.Anidb, DataTypes.Character)
    {
    }

    /// <summary>
    /// Filled by PreloadAnimeAsync and reset to null by UnloadPlaceholderDataAsync, so it holds
    /// data only between a preload and its unload. It is instance state and is shared by every save
    /// that runs on this repository instance.
    /// </summary>
    private List<AnidbAnimeStorageModel>? _preloadedAnime;
    private List<AnidbSeiyuuStorageModel>? _preloadedSeiyuu;

    /// <inheritdoc />
    public async Task<List<int>> GetCharacterIdsForAnimeAsync(int animeId)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Distinct guards against a character id repeating in the result.
            return await GetMainStorageTable(context)
                .Where(x => x.AnidbAnimeJoins != null && x.AnidbAnimeJoins.Any(z => z.AnimeId == animeId))
                .Select(x => x.Id)
                .Distinct()
                .ToListAsync()
                .ConfigureAwait(false);
        }
        finally
        {
            // The context is created per call and is always disposed, including when the query
            // throws.
            await context.DisposeAsync();
        }
    }

    /// <inheritdoc />
    public async Task<Dictionary<int, List<int>>> GetCharacterIdsForMultipleAnimeAsync(List<int> animeIds)
    {
        // A context of its own per call, disposed in the finally block below.
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Fetch character groups with AnimeIds
            var characterGroups = await GetMainStorageTable(context)
                .Where(x => x.AnidbAnimeJoins != null && x.AnidbAnimeJoins.Any(z => animeIds.Contains(z.AnimeId)))
                .Select(x => new
                {
                    Id = x.Id,
                    animeIds = x.AnidbAnimeJoins != null
                        ? x.AnidbAnimeJoins.Select(z => z.AnimeId)
                        : Enumerable.Empty<int>()
                })
                .ToListAsync()
                .ConfigureAwait(false);

            // Initialize dictionary with empty lists for each anime
            var result = new Dictionary<int, List<int>>(animeIds.Select(x => new KeyValuePair<int, List<int>>(x, [])));

            // Process each potential anime match
            foreach (var key in result.Keys)
            {
                // Get characters that have this anime
                var matchingCharacters = characterGroups
                    .Where(x => x.animeIds.Contains(key))
                    .Select(x => x.Id);

                // A character tied to several requested anime appears in each of their lists. For
                // example, character 3 in anime 5 and 9 lands in both.
                result[key].AddRange(matchingCharacters);
            }

            return result;
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    /// <inheritdoc />
    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainCharacter model, AnidbCharacterStorageModel storageEntity)
    {
        // Characters have nothing beyond the placeholders to store, so this is a no-op.
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<DomainCharacter> models)
    {
        // Placeholders are created per character in PopulatePlaceholders instead of in a batch
        // here.
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override AnidbCharacterStorageModel CreateNewEntity(DomainCharacter model)
    {
        return new AnidbCharacterStorageModel(model);
    }

    /// <inheritdoc />
    protected override IQueryable<AnidbCharacterStorageModel> GetFavoriteBase(HyperContext context)
    {
        // The favourite list is read-only, so entities are not tracked. Characters without a
        // Favorite row are excluded.
        return GetMainStorageTable(context)
            .AsNoTracking()
            .Where(x => x.Favorite != null && x.Favorite.IsFavorite);
    }

    /// <inheritdoc />
    protected override DbSet<AnidbCharacterStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.AnidbCharacterStorage;
    }

    /// <inheritdoc />
    protected override IQueryable<AnidbCharacterStorageModel> GetMainTableQueryable(DbSet<AnidbCharacterStorageModel> dbSet)
    {
        // Placeholders are hidden from normal reads until a full record replaces them.
        return dbSet
            .Where(x => x.IsPlaceholder == false)
            .Include(x => x.AnidbAnimeJoins) // Includes the joins
            .Include(x => x.Favorite);
    }

    /// <inheritdoc />
    protected override IQueryable<AnidbCharacterStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        // Unlike the read query, this one keeps placeholders and also loads SeiyuuJoins. That lets
        // a save find and fill in an existing placeholder together with its links.
        return context.AnidbCharacterStorage
            .Include(x => x.AnidbAnimeJoins) // Includes the joins
            .Include(x => x.SeiyuuJoins)
            .Include(x => x.Favorite);
    }

    /// <summary>
    /// Populates placeholder anime entries for the character, creating new anime placeholders if they don't exist
    /// and establishing proper join relationships between characters and anime.
    /// </summary>
    /// <param name="context">The database context used for query operations</param>
    /// <param name="character">The domain character model containing the list of associated anime</param>
    /// <param name="databaseEntity">The character's database entity which will be linked to anime placeholders</param>
    private async Task PopulateAnimePlaceholdersAsync(HyperContext context, DomainCharacter character, AnidbCharacterStorageModel databaseEntity)
    {
        var contextQuery = context.AnidbAnimeStorage.Include(x => x.CharacterJoins);
        var animeIds = character.Animeography.Select(x => x.Id).ToList();
        IList<AnidbAnimeStorageModel> animePlaceholders;

        try
        {
            // Placeholder lookup and creation share one context, so this section runs under
            // ContextSemaphore. The release in the finally block frees the semaphore even when the
            // builder throws.
            await ContextSemaphore.WaitAsync()
                .ConfigureAwait(false);
            // The factory takes the first Animeography entry with a matching id, so a duplicated
            // anime id uses the first entry's data. The new placeholder is stamped with the
            // character's LastUpdate.
            animePlaceholders = await PlaceholderBuilder<AnidbAnimeStorageModel, DomainAnime>.GetOrCreatePlaceholdersAsync(
                    contextQuery: contextQuery,
                    context.AnidbAnimeStorage,
                    _preloadedAnime,
                    animeIds,
                    id => new AnidbAnimeStorageModel(character.Animeography.First(x => x.Id == id), character.LastUpdate))
                .ConfigureAwait(false);
        }
        finally
        {
            ContextSemaphore.Release();
        }


        foreach (var anime in character.Animeography)
        {
            // First throws InvalidOperationException if the builder did not return an entry for
            // this id.
            var dbMain = animePlaceholders.First(x => x.Id == anime.Id);
            // A join is built only when the anime has no joins yet or none of them match. This
            // keeps a repeated save from adding a duplicate link.
            if (dbMain.CharacterJoins == null || dbMain.CharacterJoins.All(x => x.CharacterId != databaseEntity.Id))
            {
                // The anime's RoleType travels on the join, so it is kept per anime for the
                // character.
                AnidbJoinBuilder.BuildAnimeToCharacterJoin(dbMain, databaseEntity, anime.RoleType);
            }
        }
    }

    /// <inheritdoc />
    protected override async Task PopulatePlaceholders(HyperContext context, DomainCharacter model, AnidbCharacterStorageModel databaseEntity)
    {
        // Anime runs before seiyuu, and each step takes and releases the semaphore on its own.
        // Other work can therefore use the context between the two steps.
        await PopulateAnimePlaceholdersAsync(context, model, databaseEntity)
            .ConfigureAwait(false);
        await PopulateSeiyuuPlaceholdersAsync(context, model, databaseEntity)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Populates placeholder seiyuu entries for the character, creating new seiyuu placeholders if they don't exist
    /// and establishing proper join relationships between characters and seiyuu actors.
    /// </summary>
    /// <param name="context">The database context used for query operations</param>
    /// <param name="character">The domain character model containing the list of associated seiyuu</param>
    /// <param name="databaseEntity">The character's database entity which will be linked to seiyuu placeholders</param>
    private async Task PopulateSeiyuuPlaceholdersAsync(HyperContext context, DomainCharacter character, AnidbCharacterStorageModel databaseEntity)
    {
        var contextQuery = context.AnidbSeiyuuStorage.Include(x => x.CharacterJoins);
        var seiyuuIds = character.Seiyuu.Select(x => x.Id).ToList();
        IList<AnidbSeiyuuStorageModel> seiyuuPlaceholders;

        try
        {
            await ContextSemaphore.WaitAsync()
                .ConfigureAwait(false);
            // Same pattern as for anime: the semaphore is held for the lookup and creation, and
            // the factory uses the first Seiyuu entry with a matching id.
            seiyuuPlaceholders = await PlaceholderBuilder<AnidbSeiyuuStorageModel, DomainSeiyuu>.GetOrCreatePlaceholdersAsync(
                    contextQuery: contextQuery,
                    context.AnidbSeiyuuStorage,
                    _preloadedSeiyuu,
                    seiyuuIds,
                    id => new AnidbSeiyuuStorageModel(character.Seiyuu.First(x => x.Id == id), character.LastUpdate))
                .ConfigureAwait(false);
        }
        finally
        {
            ContextSemaphore.Release();
        }

        foreach (var seiyuuId in character.Seiyuu.Select(x => x.Id))
        {
            // First throws if the builder did not return this seiyuu.
            var dbMain = seiyuuPlaceholders.First(x => x.Id == seiyuuId);

            // A join is built only when no existing join on the seiyuu matches this character, so a
            // repeated save does not add it twice.
            if (dbMain.CharacterJoins == null || dbMain.CharacterJoins.All(x => x.AnidbCharacterId != databaseEntity.Id))
            {
                AnidbJoinBuilder.BuildCharacterToSeiyuuJoin(databaseEntity, dbMain);
            }
        }
    }

    /// <summary>
    /// Pre-loads anime entries associated with the provided domain characters to optimize
    /// performance by batching database queries during character placeholder population.
    /// </summary>
    /// <param name="context">The database context used for query operations</param>
    /// <param name="models">The collection of domain characters whose anime references will be pre-loaded</param>
    private async Task PreloadAnimeAsync(HyperContext context, IEnumerable<DomainCharacter> models)
    {
        // The ids come from all the models at once, so one batched load replaces a query per
        // character.
        var animeIds = models.GetAnimeIds();
        Logger.Information("Pre-loading {AnimeCount} anime entries", animeIds.Count);
        // The query is loaded in chunks of PerformanceManager.BatchSize. CharacterJoins is
        // included so the later join checks work against loaded data.
        _preloadedAnime = await AssociationLoader<AnidbAnimeStorageModel, DomainAnime>.LoadAssociatedEntriesAsync(
                context.AnidbAnimeStorage
                    .Include(x => x.CharacterJoins),
                animeIds,
                PerformanceManager.BatchSize)
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<DomainCharacter> models)
    {
        await PreloadAnimeAsync(context, models)
            .ConfigureAwait(false);
        await PreloadSeiyuuAsync(context, models)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Pre-loads seiyuu entries associated with the provided domain characters to optimize
    /// performance by batching database queries during character placeholder population.
    /// </summary>
    /// <param name="context">The database context used for query operations</param>
    /// <param name="models">The collection of domain characters whose seiyuu references will be pre-loaded</param>
    private async Task PreloadSeiyuuAsync(HyperContext context, IEnumerable<DomainCharacter> models)
    {
        var seiyuuIds = models.GetSeiyuuIds();
        Logger.Information("Pre-loading {SeiyuuCount} seiyuu", seiyuuIds.Count);
        _preloadedSeiyuu = await AssociationLoader<AnidbSeiyuuStorageModel, DomainSeiyuu>.LoadAssociatedEntriesAsync(
                context.AnidbSeiyuuStorage
                    .Include(x => x.CharacterJoins),
                seiyuuIds,
                PerformanceManager.BatchSize)
            .ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override void SetFavorite(AnidbCharacterStorageModel storageModel, bool isFavorite)
    {
        // The favourite row is created on first use, so a character that was never marked has no
        // row until now.
        storageModel.Favorite ??= new UserAnidbCharacterFavoriteStorageModel();
        storageModel.Favorite.IsFavorite = isFavorite;
    }

    /// <inheritdoc />
    protected override Task UnloadPlaceholderDataAsync()
    {
        // Dropping the caches stops the next batch from reusing entities from an earlier one.
        _preloadedAnime = null;
        _preloadedSeiyuu = null;
        return Task.CompletedTask;
    }
}
