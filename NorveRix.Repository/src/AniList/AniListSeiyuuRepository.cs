/*
 * Stores and queries AniList voice-actor (seiyuu) records through Entity Framework, building on a
 * favorite-aware repository base whose hooks are overridden here. Each public query opens its own
 * context from the factory, reads ids through the seiyuu's character or anime join collections,
 * and disposes the context in a finally block. PreloadPlaceholderDataAsync fills two cache fields
 * that PopulatePlaceholders reads, so it has to run first for the cache to be used.
 * UnloadPlaceholderDataAsync then clears them. PopulatePlaceholders gets or creates anime and
 * character placeholder rows and links them to the seiyuu and to each other.
 */
namespace NorveRix.Repository.AniList;

#region using

using System.Linq.Expressions;
using NorveRix.Database.AniList;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.AniList;
using NorveRix.Models.Anime;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.ExtensionMethods;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Repository.Utilities;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

#endregion

/// <summary>
/// Registered as a singleton, so the two preload fields are shared by every caller and persist
/// until UnloadPlaceholderDataAsync clears them.
/// </summary>
[AutomaticContainerRegistration(typeof(IAniListSeiyuuRepository), ServiceReuse.Singleton)]
public class AniListSeiyuuRepository : RepositoryFavoriteBase<AniListSeiyuuStorageModel, DomainSeiyuu>, IAniListSeiyuuRepository
{
    #region Constructor

    /// <summary>
    /// The base receives a logger scoped to this class and the AniList provider and Seiyuu data
    /// type.
    /// </summary>
    public AniListSeiyuuRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager, ILogger logger) : base(hyperContextFactory, performanceManager, logger.ForContext<AniListSeiyuuRepository>(), DataProviders.AniList, DataTypes.Seiyuu)
    {
    }

    #endregion

    #region IAniListSeiyuuRepository

    /// <summary>
    /// Reads the main table directly, so placeholder seiyuu rows are not filtered out. It returns
    /// an empty list when no join references the id.
    /// </summary>
    public async Task<List<int>> GetCharacterIdsForSeiyuuAsync(int seiyuuId)
    {
        var context = HyperContextFactory.CreateHyperContext();

        try
        {
            // Find all characters joined to this seiyuu, then return the characters
            return await GetMainStorageTable(context).Where(x => x.CharacterJoins != null && x.CharacterJoins.Any(z => z.AniListSeiyuuId == seiyuuId)).SelectMany(x => x.CharacterJoins).Select(x => x.AniListCharacterId).Distinct().ToListAsync().ConfigureAwait(false);
        }
        finally
        {
            // Disposal sits in finally so the context is released even when the query throws.
            await context.DisposeAsync().ConfigureAwait(false);
        }
    }

    public async Task<List<int>> GetSeiyuuIdsForAnimeAsync(int animeId)
    {
        var context = HyperContextFactory.CreateHyperContext();

        try
        {
            // Unlike the other queries, this one goes through GetMainTableQueryable, so
            // placeholder seiyuu are excluded from the result.
            return await GetMainTableQueryable(GetMainStorageTable(context)).Where(x => x.AniListAnimeJoins != null && x.AniListAnimeJoins.Any(z => z.AniListAnimeId == animeId)).Select(x => x.Id).Distinct().ToListAsync().ConfigureAwait(false);
        }
        finally
        {
            await context.DisposeAsync().ConfigureAwait(false);
        }
    }

    public async Task<List<int>> GetSeiyuuIdsForCharacterAsync(int characterId)
    {
        var context = HyperContextFactory.CreateHyperContext();

        try
        {
            // Placeholder seiyuu rows are included here, because the query skips
            // GetMainTableQueryable.
            return await GetMainStorageTable(context).Where(x => x.CharacterJoins != null && x.CharacterJoins.Any(z => z.AniListCharacterId == characterId)).Select(x => x.Id).Distinct().ToListAsync().ConfigureAwait(false);
        }
        finally
        {
            await context.DisposeAsync().ConfigureAwait(false);
        }
    }

    public async Task<Dictionary<int, List<int>>> GetSeiyuuIdsForMultipleCharactersAsync(List<int> characterIds)
    {
        var context = HyperContextFactory.CreateHyperContext();

        try
        {
            // Every requested id is pre-seeded with an empty list, so characters without any
            // seiyuu still appear as keys. Duplicate ids in characterIds make ToDictionary throw
            // an ArgumentException.
            var results = characterIds.Select(x => new KeyValuePair<int, List<int>>(x, [])).ToDictionary(x => x.Key, x => x.Value);

            // Load all matching seiyuu with their character mappings
            var characterMappings = await GetMainStorageTable(context).Where(x => x.CharacterJoins != null && x.CharacterJoins.Any(z => characterIds.Contains(z.AniListCharacterId))).Select(x => new
            {
                Id = x.Id,
                characterIds = x.CharacterJoins.Select(q => q.AniListCharacterId),
            }).ToListAsync().ConfigureAwait(false);

            // Distribute results to respective character lists
            foreach (var key in results.Keys)
            {
                // Matching runs in memory over the loaded mappings. Example: requested [5,7],
                // seiyuu 10 joins {5,9}, seiyuu 11 joins {5,7} gives 5→[10,11] and 7→[11].
                var result = characterMappings.Where(x => x.characterIds.Contains(key)).Select(x => x.Id);
                results[key].AddRange(result);
            }

            return results;
        }
        finally
        {
            await context.DisposeAsync().ConfigureAwait(false);
        }
    }

    #endregion

    #region IRepository

    /// <inheritdoc />
    protected override async Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<DomainSeiyuu> models)
    {
        var animeTable = context.AniListAnimeStorage.AsQueryable();

        // The anime ids of every role across all models, with duplicates kept, go to the shared
        // placeholder helper together with a factory for new anime rows.
        await context.GenerateAnimePlaceholdersAsync<AniListAnimeStorageModel, DomainAnime>(PerformanceManager, models.SelectMany(x => x.Roles).Select(x => x.AnimeId).ToList(), animeTable, Provider, anime => new AniListAnimeStorageModel(anime)).ConfigureAwait(false);

        var characterTable = context.AniListCharacterStorage.AsSplitQuery();

        // Character placeholders are generated from the same models using the role-based storage
        // constructor.
        await context.GenerateSimpleCharacterPlaceholder<AniListCharacterStorageModel, DomainCharacter>(models, characterTable, PerformanceManager, (role, lastUpdate) => new AniListCharacterStorageModel(role, lastUpdate)).ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override AniListSeiyuuStorageModel CreateNewEntity(DomainSeiyuu model)
    {
        return new AniListSeiyuuStorageModel(model);
    }

    /// <inheritdoc />
    protected override IQueryable<AniListSeiyuuStorageModel> GetFavoriteBase(HyperContext context)
    {
        // AsNoTracking means changes to the returned favorites are not saved by this context. Only
        // rows with a Favorite record flagged true qualify.
        return GetMainStorageTable(context).AsNoTracking().Where(x => x.Favorite != null && x.Favorite.IsFavorite == true);
    }

    /// <inheritdoc />
    protected override DbSet<AniListSeiyuuStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.AniListSeiyuuStorage;
    }

    /// <inheritdoc />
    protected override IQueryable<AniListSeiyuuStorageModel> GetMainTableQueryable(DbSet<AniListSeiyuuStorageModel> dbSet)
    {
        // Isn't Placeholder and Include Favorite
        return dbSet.Where(x => x.IsPlaceholder == false).Include(x => x.Favorite);
    }

    /// <inheritdoc />
    protected override IQueryable<AniListSeiyuuStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        // Both join collections are loaded so that update logic sees existing links. AsSplitQuery
        // avoids a single joined query multiplying rows across the two collection includes.
        return context.AniListSeiyuuStorage.AsSplitQuery().Include(x => x.AniListAnimeJoins).Include(x => x.CharacterJoins);
    }

    /// <inheritdoc />
    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainSeiyuu model, AniListSeiyuuStorageModel storageEntity)
    {
        // Seiyuu need no data beyond the entity itself, so this hook does nothing.
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override async Task PopulatePlaceholders(HyperContext context, DomainSeiyuu model, AniListSeiyuuStorageModel databaseEntity)
    {
        // Only the anime path is called here because it also creates the character placeholders
        // and joins for each role.
        await PopulateAnimePlaceholdersAsync(context, model, databaseEntity).ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<DomainSeiyuu> models)
    {
        // Anime are preloaded before characters. Each loader skips ids already present in its
        // cache field.
        await PreloadAnimeAsync(context, models).ConfigureAwait(false);
        await PreloadCharactersAsync(context, models).ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override void SetFavorite(AniListSeiyuuStorageModel storageModel, bool isFavorite)
    {
        // The favorite record is created lazily the first time a seiyuu is flagged.
        storageModel.Favorite ??= new UserAniListSeiyuuFavoriteStorageModel();
        storageModel.Favorite.IsFavorite = isFavorite;
    }

    /// <inheritdoc />
    protected override Task UnloadPlaceholderDataAsync()
    {
        // Setting both caches to null makes the next preload fetch everything again.
        _preloadedAnime = null;
        _preloadedCharacters = null;
        return Task.CompletedTask;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Gets or creates anime rows for all role anime ids, using the preloaded anime when available.
    /// It then links each anime to the seiyuu and handles that role's character.
    /// </summary>
    private async Task PopulateAnimePlaceholdersAsync(HyperContext context, DomainSeiyuu seiyuu, AniListSeiyuuStorageModel databaseEntity)
    {
        var animeTable = context.AniListAnimeStorage.AsSplitQuery().Include(x => x.SeiyuuJoins);

        var animeIds = seiyuu.Roles.Select(x => x.AnimeId).ToList();

        // Anime placeholders
        var dbAnime = await PlaceholderBuilder<AniListAnimeStorageModel, DomainAnime>.GetOrCreatePlaceholdersAsync
        (
            animeTable,
            context.AniListAnimeStorage,
            _preloadedAnime,
            animeIds,
            (id) =>
            {
                // With several roles in one anime, the first matching role supplies the
                // placeholder's data.
                var role = seiyuu.Roles.First(x => x.AnimeId == id);

                if (string.IsNullOrEmpty(role.AnimeTitle) == true)
                {
                    // This changes the domain role object itself, so later uses of the role see
                    // the Unknown title.
                    role.AnimeTitle = StaticStrings.Unknown;
                }

                return new AniListAnimeStorageModel(role, seiyuu.LastUpdate);
            }
        ).ConfigureAwait(false);

        foreach (var role in seiyuu.Roles)
        {
            // Build anime relation
            var dbAnimeEntity = dbAnime.First(x => x.Id == role.AnimeId);

            // A null SeiyuuJoins collection counts as not yet joined because of the ?? true
            // fallback.
            if (dbAnimeEntity.SeiyuuJoins?.All(x => x.AniListSeiyuuId != databaseEntity.Id) ?? true)
            {
                AniListJoinBuilder.BuildAnimeToSeiyuuJoin(dbAnimeEntity, databaseEntity);
            }

            // Characters
            await PopulateCharacterPlaceholderAsync(context, role, seiyuu, dbAnimeEntity, databaseEntity).ConfigureAwait(false);
        }
    }

    private async Task PopulateCharacterPlaceholderAsync(HyperContext context, DomainSeiyuuRole role, DomainSeiyuu seiyuu, AniListAnimeStorageModel databaseAnime, AniListSeiyuuStorageModel databaseEntity)
    {
        var characterTable = context.AniListCharacterStorage.AsSplitQuery().Include(x => x.AniListAnimeJoins).Include(x => x.SeiyuuJoins);

        // A single-id list lets the batch placeholder helper be reused for one character; [0]
        // takes its only result.
        var characterIds = new List<int>
        {
            role.CharacterId
        };

        // Character placeholder
        var dbCharacter = (await PlaceholderBuilder<AniListCharacterStorageModel, DomainCharacter>.GetOrCreatePlaceholdersAsync
            (
                characterTable,
                context.AniListCharacterStorage,
                _preloadedCharacters,
                characterIds,
                _ => new AniListCharacterStorageModel(role, seiyuu.LastUpdate))
            .ConfigureAwait(false))[0];

        // Build anime relation
        if (dbCharacter.AniListAnimeJoins?.All(x => x.AnimeId != databaseAnime.Id) ?? true)
        {
            // An empty role type is stored as Unknown so the join always carries a value.
            var roleType = string.IsNullOrEmpty(role.RoleType) == true ? StaticStrings.Unknown : role.RoleType;
            AniListJoinBuilder.BuildAnimeToCharacterJoin(databaseAnime, dbCharacter, roleType);
        }

        // Build character relation
        if (dbCharacter.SeiyuuJoins?.All(x => x.AniListSeiyuuId != seiyuu.Id) ?? true)
        {
            AniListJoinBuilder.BuildCharacterToSeiyuuJoin(dbCharacter, databaseEntity);
        }
    }

    private async Task PreloadAnimeAsync(HyperContext context, ICollection<DomainSeiyuu> models)
    {
        var animeIds = models.GetAnimeIds();

        // Ids already in _preloadedAnime are skipped, so a repeated preload only fetches new
        // anime.
        var animeToLoad = animeIds.Except((_preloadedAnime?.Select(x => x.Id)) ?? []).ToList();

        Logger.Information("Pre-loading {AnimeCount} anime entries", animeToLoad.Count);

        // Entries load in chunks of PerformanceManager.BatchSize, with SeiyuuJoins included so the
        // join checks during population see existing links.
        var anime = await AssociationLoader<AniListAnimeStorageModel, DomainAnime>.LoadAssociatedEntriesAsync(context.AniListAnimeStorage.AsSplitQuery().Include(x => x.SeiyuuJoins), animeToLoad, PerformanceManager.BatchSize).ConfigureAwait(false);

        // The field is replaced with only the newly loaded entries rather than extended.
        _preloadedAnime = anime;
    }

    private async Task PreloadCharactersAsync(HyperContext context, ICollection<DomainSeiyuu> models)
    {
        var characterIds = models.GetCharacterIds();

        // Ids already in _preloadedCharacters are excluded before loading.
        var charactersToLoad = characterIds.Except((_preloadedCharacters?.Select(x => x.Id)) ?? []).ToList();

        Logger.Information("Pre-loading {CharacterCount} characters", charactersToLoad.Count);

        // Anime and seiyuu joins are included because both are inspected before new character
        // joins are built.
        var characters = await AssociationLoader<AniListCharacterStorageModel, DomainCharacter>.LoadAssociatedEntriesAsync(context.AniListCharacterStorage.AsSplitQuery().Include(x => x.AniListAnimeJoins).Include(x => x.SeiyuuJoins), charactersToLoad, PerformanceManager.BatchSize).ConfigureAwait(false);

        _preloadedCharacters = characters;
    }

    #endregion

    #region Fields

    /// <summary>
    /// Null until the first preload and after unloading; passed to the placeholder builder as its
    /// cache of existing anime.
    /// </summary>
    private List<AniListAnimeStorageModel>? _preloadedAnime;

    /// <summary>
    /// Cache of character rows with their joins, following the same null lifecycle as
    /// _preloadedAnime.
    /// </summary>
    private List<AniListCharacterStorageModel>? _preloadedCharacters;

    #endregion
}
