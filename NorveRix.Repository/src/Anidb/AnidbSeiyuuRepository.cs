/*
 * Stores AniDB seiyuu records through a favorite-aware repository base and answers id lookups that
 * link seiyuu to characters and anime. Each lookup opens its own context and disposes it on
 * return. The two preload fields hold batches of anime and characters between
 * PreloadPlaceholderDataAsync and UnloadPlaceholderDataAsync, so the placeholder builder can reuse
 * them instead of querying again. When placeholders are populated for a seiyuu, each role finds or
 * creates its anime and its character, then adds any missing anime–seiyuu, anime–character and
 * character–seiyuu joins. ContextSemaphore is held only around the placeholder lookups, not while
 * joins are built.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.Anidb;
using NorveRix.Database.UserBase;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Repository.Utilities;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Anidb;

/// <summary>
/// Registered as a singleton, so the two preload fields are state shared by every caller of the one
/// instance.
/// </summary>
[AutomaticContainerRegistration(typeof(IAnidbSeiyuuRepository), ServiceReuse.Singleton)]
public sealed class AnidbSeiyuuRepository : RepositoryFavoriteBase<AnidbSeiyuuStorageModel, Models.Seiyuu.DomainSeiyuu>,
                                            IAnidbSeiyuuRepository
{
    /// <summary>
    /// The logger is scoped to this class, and the provider and data type passed to the base
    /// identify which storage this repository serves.
    /// </summary>
    public AnidbSeiyuuRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager,
                                ILogger logger)
        : base(hyperContextFactory, performanceManager, logger.ForContext<AnidbSeiyuuRepository>(),
               DataProviders.Anidb, DataTypes.Seiyuu)
    { }

    /// <summary>
    /// Filled by PreloadAnimeAsync and passed to the placeholder builder as a cache; it is null
    /// before preloading and after UnloadPlaceholderDataAsync.
    /// </summary>
    private List<AnidbAnimeStorageModel>?     _preloadedAnime;
    /// <summary>
    /// Filled by PreloadCharactersAsync and used the same way as _preloadedAnime, for character
    /// placeholders.
    /// </summary>
    private List<AnidbCharacterStorageModel>? _preloadedCharacters;

    /// <summary>
    ///     Gets all character IDs associated with a specific seiyuu
    /// </summary>
    public async Task<List<int>> GetCharacterIdsForSeiyuuAsync(int seiyuuId)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // Keeps only seiyuu rows that have a character join for this seiyuu id, then flattens all
        // their character joins; Distinct drops character ids that appear more than once. Because
        // this reads the raw table, placeholder seiyuu rows are included.
        var result = await GetMainStorageTable(context)
                          .Where(x => x.CharacterJoins != null && x.CharacterJoins.Any(z => z.AnidbSeiyuuId == seiyuuId))
                          .SelectMany(x => x.CharacterJoins!)
                          .Select(x => x.AnidbCharacterId)
                          .Distinct()
                          .ToListAsync()
                          .ConfigureAwait(false);

        return result;
    }

    /// <summary>
    ///     Gets all seiyuu IDs associated with a specific anime
    /// </summary>
    public async Task<List<int>> GetSeiyuuIdsForAnimeAsync(int animeId)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // Goes through GetMainTableQueryable, so placeholder seiyuu rows are excluded here, unlike
        // the other id lookups.
        var result = await GetMainTableQueryable(GetMainStorageTable(context))
                          .Where(x => x.AnidbAnimeJoins != null && x.AnidbAnimeJoins.Any(z => z.AnidbAnimeId == animeId))
                          .Select(x => x.Id)
                          .Distinct()
                          .ToListAsync()
                          .ConfigureAwait(false);

        return result;
    }

    /// <summary>
    ///     Gets all seiyuu IDs associated with a specific character
    /// </summary>
    public async Task<List<int>> GetSeiyuuIdsForCharacterAsync(int characterId)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // Reads the raw table, so placeholder seiyuu rows that are joined to the character are
        // returned too.
        var result = await GetMainStorageTable(context)
                          .Where(x => x.CharacterJoins != null && x.CharacterJoins.Any(z => z.AnidbCharacterId == characterId))
                          .Select(x => x.Id)
                          .Distinct()
                          .ToListAsync()
                          .ConfigureAwait(false);

        return result;
    }

    /// <summary>
    /// Returns a key for every requested character id; an id with no seiyuu keeps an empty list. A
    /// duplicate id in characterIds makes ToDictionary throw an ArgumentException.
    /// </summary>
    public async Task<Dictionary<int, List<int>>> GetSeiyuuIdsForMultipleCharactersAsync(List<int> characterIds)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // Create a dictionary to store characterId -> List of seiyuuIds mapping
        var result = characterIds.Select(x => new KeyValuePair<int, List<int>>(x,
                                                    new List<int>()))
                                 .ToDictionary();
        
        // A single query returns each matching seiyuu together with only the requested character
        // ids it is joined to. The loop below then turns this into a map keyed by character.
        // Example: if seiyuu 5 voices characters 1 and 2 and the request is [1, 2, 3], the result
        // is {1: [5], 2: [5], 3: []}.
        var data = await GetMainStorageTable(context)
                        .Where(x=>x.CharacterJoins != null && x.CharacterJoins.Any(q=>characterIds.Contains(q.AnidbCharacterId)))
                        .Select(q=> new
                         {
                             q.Id,
                             characterIds = q.CharacterJoins!.Where(z=>characterIds.Contains(z.AnidbCharacterId))
                                             .Select(z=>z.AnidbCharacterId)
                         }).ToListAsync().ConfigureAwait(false);

        foreach (var key in result.Keys)
        {
            // Scans the whole loaded list once for each key, so the work grows with requested ids
            // times matching seiyuu.
            result[key].AddRange(data.Where(q=>q.characterIds.Contains(key)).Select(q=>q.Id));
        }
        
        return result;
    }

    /// <summary>
    /// Seiyuu have no extra data to store beyond the entity itself.
    /// </summary>
    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext               context,
                                                           Models.Seiyuu.DomainSeiyuu model,
                                                           AnidbSeiyuuStorageModel    storageEntity) =>
        Task.CompletedTask;

    /// <summary>
    /// No batch placeholder step is needed; placeholders are created per model in
    /// PopulatePlaceholders.
    /// </summary>
    protected override Task BatchGeneratePlaceholdersAsync(HyperContext                          context,
                                                           IList<Models.Seiyuu.DomainSeiyuu> models) =>
        Task.CompletedTask;

    protected override AnidbSeiyuuStorageModel CreateNewEntity(Models.Seiyuu.DomainSeiyuu model) => new(model);

    /// <summary>
    /// Read without tracking; a seiyuu with no Favorite row is treated as not a favorite.
    /// </summary>
    protected override IQueryable<AnidbSeiyuuStorageModel> GetFavoriteBase(HyperContext context) =>
        GetMainStorageTable(context)
           .AsNoTracking()
           .Where(x => x.Favorite != null && x.Favorite.IsFavorite == true);

    protected override DbSet<AnidbSeiyuuStorageModel> GetMainStorageTable(HyperContext context)
        => context.AnidbSeiyuuStorage;

    /// <summary>
    /// Drops placeholder rows and loads Favorite so that callers can read favorite state from the
    /// results.
    /// </summary>
    protected override IQueryable<AnidbSeiyuuStorageModel>
        GetMainTableQueryable(DbSet<AnidbSeiyuuStorageModel> dbSet) =>
        dbSet.Where(x => !x.IsPlaceholder).Include(x => x.Favorite);

    /// <summary>
    /// Loads both join collections so that the existing-join checks in the populate methods can see
    /// links that are already stored.
    /// </summary>
    protected override IQueryable<AnidbSeiyuuStorageModel> GetMainTableUpdateQueryable(HyperContext context) =>
        context.AnidbSeiyuuStorage.Include(x => x.AnidbAnimeJoins)
               .Include(x => x.CharacterJoins);

    private async Task PopulateAnimePlaceholdersAsync(HyperContext              context,
                                                      Models.Seiyuu.DomainSeiyuu seiyuu,
                                                      AnidbSeiyuuStorageModel    databaseEntity)
    {
        // Includes SeiyuuJoins so the join check in the loop below sees anime that are already
        // linked.
        var contextQuery = context.AnidbAnimeStorage
                  .Include(x => x.SeiyuuJoins);

        List<int> animeIds = seiyuu.Roles.Select(x => x.AnimeId)
                                   .ToList();
        IList<AnidbAnimeStorageModel> dbAnime;

        try
        {
            await ContextSemaphore.WaitAsync()
                                  .ConfigureAwait(false);
            // The factory builds a missing anime from the first role whose AnimeId matches,
            // stamped with the seiyuu's LastUpdate. The loop below relies on one entry per
            // AnimeId, because First throws InvalidOperationException when no anime matches a
            // role.
            dbAnime = await PlaceholderBuilder<AnidbAnimeStorageModel, Models.Anime.DomainAnime>
                           .GetOrCreatePlaceholdersAsync(contextQuery, context.AnidbAnimeStorage, _preloadedAnime,
                                                         animeIds, id =>
                            {
                                return new AnidbAnimeStorageModel(seiyuu.Roles.First(x => x.AnimeId == id),
                                                                  seiyuu.LastUpdate);
                            })
                           .ConfigureAwait(false);
        }
        finally
        {
            // The release sits in finally, so the semaphore is freed even when the builder throws.
            ContextSemaphore.Release();
        }

        foreach (Models.Seiyuu.DomainSeiyuuRole role in seiyuu.Roles)
        {
            AnidbAnimeStorageModel anime = dbAnime.First(x => x.Id == role.AnimeId);

            // Join the anime to the seiyuu if needed
            if (anime.SeiyuuJoins?.All(x => x.AnidbSeiyuuId != databaseEntity.Id) != false)
            {
                AnidbJoinBuilder.BuildAnimeToSeiyuuJoin(anime, databaseEntity);
            }

            // add  character for the anime as well
            await PopulateCharacterPlaceholderAsync(context, role, seiyuu, anime, databaseEntity)
               .ConfigureAwait(false);
        }
    }

    private async Task PopulateCharacterPlaceholderAsync(HyperContext                   context,
                                                         Models.Seiyuu.DomainSeiyuuRole role,
                                                         Models.Seiyuu.DomainSeiyuu     seiyuu,
                                                         AnidbAnimeStorageModel         databaseAnime,
                                                         AnidbSeiyuuStorageModel        databaseEntity)
    {
        // A single-element list, so the result holds exactly the one character and index 0 below
        // is that character.
        List<int>                                characterLists = [role.CharacterId];
        var contextQuery = context.AnidbCharacterStorage
              .Include(x => x.AnidbAnimeJoins)
              .Include(x => x.SeiyuuJoins);
        IList<AnidbCharacterStorageModel> dbCharacters;

        try
        {
            await ContextSemaphore.WaitAsync()
                                  .ConfigureAwait(false);
            // A missing character is created from this role and the seiyuu's LastUpdate; the id
            // argument is ignored because only one id is requested.
            dbCharacters =
                await PlaceholderBuilder<AnidbCharacterStorageModel, Models.Character.DomainCharacter>
                   .GetOrCreatePlaceholdersAsync(contextQuery, context.AnidbCharacterStorage,
                                                 _preloadedCharacters, characterLists, _ =>
                                                     new AnidbCharacterStorageModel(role, seiyuu.LastUpdate))
                   .ConfigureAwait(false);
        }
        finally
        {
            ContextSemaphore.Release();
        }

        AnidbCharacterStorageModel character = dbCharacters[0];

        // Same null-or-absent test as the anime join: the anime–character join is added unless one
        // already points at this anime.
        if (character.AnidbAnimeJoins?.All(x => x.AnimeId != databaseAnime.Id) != false)
        {
            AnidbJoinBuilder.BuildAnimeToCharacterJoin(databaseAnime, character, role.RoleType);
        }

        // Adds the character–seiyuu join unless the character already has a join carrying this
        // seiyuu's id.
        if (character.SeiyuuJoins?.All(x => x.AnidbSeiyuuId != seiyuu.Id) != false)
        {
            AnidbJoinBuilder.BuildCharacterToSeiyuuJoin(character, databaseEntity);
        }
    }

    /// <summary>
    /// Only the anime path is called here, because character placeholders are created from inside
    /// it for each role.
    /// </summary>
    protected override async Task PopulatePlaceholders(HyperContext context, Models.Seiyuu.DomainSeiyuu model,
                                                       AnidbSeiyuuStorageModel databaseEntity)
    {
        await PopulateAnimePlaceholdersAsync(context, model, databaseEntity)
           .ConfigureAwait(false);
    }

    /// <summary>
    ///     Pre-loads anime data associated with the given seiyuu list
    /// </summary>
    private async Task PreloadAnimeAsync(HyperContext context, IEnumerable<Models.Seiyuu.DomainSeiyuu> models)
    {
        // Ids come from all the given seiyuu, and the anime are loaded in chunks of
        // PerformanceManager.BatchSize, with their seiyuu joins included.
        List<int> animeIds = models.GetAnimeIds();
        Logger.Information("Pre-loading {AnimeCount} anime entries", animeIds.Count);

        var result = await AssociationLoader<AnidbAnimeStorageModel, Models.Anime.DomainAnime>
                          .LoadAssociatedEntriesAsync(context.AnidbAnimeStorage
                                                             .Include(x => x.SeiyuuJoins), animeIds,
                                                      PerformanceManager.BatchSize)
                          .ConfigureAwait(false);

        _preloadedAnime = result;
    }

    /// <summary>
    ///     Pre-loads character data associated with the given seiyuu list
    /// </summary>
    private async Task PreloadCharactersAsync(HyperContext context, IEnumerable<Models.Seiyuu.DomainSeiyuu> models)
    {
        // Characters are loaded in chunks of PerformanceManager.BatchSize, with both join
        // collections included for the later join checks.
        List<int> characterIds = models.GetCharacterIds();
        Logger.Information("Pre-loading {CharacterCount} characters", characterIds.Count);

        var result = await AssociationLoader<AnidbCharacterStorageModel, Models.Character.DomainCharacter>
                          .LoadAssociatedEntriesAsync(context.AnidbCharacterStorage.Include(x => x.AnidbAnimeJoins)
                                                             .Include(x => x.SeiyuuJoins),
                                                      characterIds, PerformanceManager.BatchSize)
                          .ConfigureAwait(false);

        _preloadedCharacters = result;
    }

    /// <summary>
    /// Anime are loaded before characters; both loads share the caller's context.
    /// </summary>
    protected override async Task PreloadPlaceholderDataAsync(HyperContext                          context,
                                                              IList<Models.Seiyuu.DomainSeiyuu> models)
    {
        await PreloadAnimeAsync(context, models)
           .ConfigureAwait(false);
        await PreloadCharactersAsync(context, models)
           .ConfigureAwait(false);
    }

    protected override void SetFavorite(AnidbSeiyuuStorageModel storageModel, bool isFavorite)
    {
        // Creates the favorite row on first use, so a seiyuu that has never been marked gets one
        // only when SetFavorite is called.
        storageModel.Favorite ??= new UserAnidbSeiyuuFavoriteStorageModel();
        storageModel.Favorite.IsFavorite = isFavorite;
    }

    protected override Task UnloadPlaceholderDataAsync()
    {
        // Clearing both caches releases the loaded entities, and any later placeholder lookup then
        // runs without a cache.
        _preloadedAnime      = null;
        _preloadedCharacters = null;

        return Task.CompletedTask;
    }
}
