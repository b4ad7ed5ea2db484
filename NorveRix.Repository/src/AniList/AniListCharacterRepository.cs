/*
 * Stores AniList characters and reads them back, and answers which characters appear in given
 * anime by querying the anime joins on each stored character. When a character is saved, its anime
 * and seiyuu are looked up or created as placeholder rows and linked to it through join entities.
 * For large batches, PreloadPlaceholderDataAsync first loads the related anime and seiyuu, with
 * their character joins, into two instance fields, and the populate methods look entries up there.
 * UnloadPlaceholderDataAsync then clears both fields. The instance is registered as a singleton,
 * so every call that reaches these fields shares them.
 */
using NorveRix.Database.AniList;
using NorveRix.Database.Context;
using NorveRix.Models.Anime;
using NorveRix.Repository.ExtensionMethods;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using System.Collections.Concurrent;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.AniList;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Repository.Utilities;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.AniList;

/// <summary>
/// Registered as the single shared IAniListCharacterRepository, so the preload fields below hold
/// state for whichever batch most recently ran a preload.
/// </summary>
[AutomaticContainerRegistration(typeof(IAniListCharacterRepository), ServiceReuse.Singleton)]
public class AniListCharacterRepository : RepositoryFavoriteBase<AniListCharacterStorageModel, DomainCharacter>, IAniListCharacterRepository
{
    #region Fields

    /// <summary>
    /// Anime rows with their character joins, loaded by PreloadAnimeAsync. The field stays null
    /// when the batch was too small to preload, and it is set back to null by
    /// UnloadPlaceholderDataAsync.
    /// </summary>
    private List<AniListAnimeStorageModel> _preloadedAnime;

    /// <summary>
    /// Seiyuu rows with their character joins. This field is set and cleared together with
    /// _preloadedAnime.
    /// </summary>
    private List<AniListSeiyuuStorageModel> _preloadedSeiyuu;

    #endregion

    #region Constructors

    /// <summary>
    /// The base class receives the AniList provider, the Character data type and a logger scoped to
    /// this class.
    /// </summary>
    public AniListCharacterRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager, ILogger logger) :
        base(hyperContextFactory, performanceManager, logger.ForContext<AniListCharacterRepository>(), DataProviders.AniList, DataTypes.Character)
    {
    }

    #endregion

    /// <summary>
    /// Returns the ids of all stored characters that have a join to animeId, or an empty list if
    /// there are none.
    /// </summary>
    public async Task<List<int>> GetCharacterIdsForAnimeAsync(int animeId)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        // This query uses the raw DbSet rather than GetMainTableQueryable, so placeholder
        // characters are not filtered out here.
        return await GetMainStorageTable(context).Where(x => x.AniListAnimeJoins != null && x.AniListAnimeJoins.Any(z => z.AnimeId == animeId))
                                                 .Select(x => x.Id)
                                                 .Distinct()
                                                 .ToListAsync()
                                                 .ConfigureAwait(false);
    }

    /// <summary>
    /// Runs a single query and then groups the results in memory. Every requested anime id becomes
    /// a key, even when no character matches it. For example, ids [1, 2], with character 10 joined
    /// to both and character 11 joined only to 2, give {1: [10], 2: [10, 11]}.
    /// </summary>
    public async Task<Dictionary<int, List<int>>> GetCharacterIdsForMultipleAnimeAsync(List<int> animeIds)
    {
        await using var context = HyperContextFactory.CreateHyperContext();

        // Each row keeps only those join anime ids that were requested, which lets the loop below
        // match a character to each requested anime it appears in.
        var all = await GetMainStorageTable(context).Where(x => x.AniListAnimeJoins != null && x.AniListAnimeJoins.Any(z => animeIds.Contains(z.AnimeId)))
                                                    .Select(x => new
                                                                 {
                                                                     x.Id,
                                                                     animeIds = x.AniListAnimeJoins.Where(z => animeIds.Contains(z.AnimeId))
                                                                                 .Select(q => q.AnimeId),
                                                                 })
                                                    .ToListAsync()
                                                    .ConfigureAwait(false);

        // The keys are seeded with empty lists, so anime with no characters still appear. animeIds
        // must not repeat a value, because this Dictionary constructor throws on a duplicate key.
        var dictionary = new Dictionary<int, List<int>>(animeIds.Select(x => new KeyValuePair<int, List<int>>(x, [])));

        // Only the list stored under each key changes, not the dictionary itself, so enumerating
        // Keys stays valid.
        foreach (int key in dictionary.Keys)
        {
            var ids = all.Where(x => x.animeIds.Contains(key))
                         .Select(x => x.Id);

            dictionary[key]
                .AddRange(ids);
        }

        return dictionary;
    }

    #region Overrides

    /// <summary>
    /// Characters have no extra data beyond what the base class stores, so nothing is done here.
    /// </summary>
    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainCharacter model, AniListCharacterStorageModel storageEntity) => Task.CompletedTask;

    /// <summary>
    /// Collects the distinct anime ids across all models' animeographies, then passes them with the
    /// anime table to the placeholder generator. The seiyuu table and the models go to the seiyuu
    /// generator, anime first and seiyuu second.
    /// </summary>
    protected override async Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<DomainCharacter> models)
    {
        var animeIds = models.SelectMany(x => x.Animeography)
                             .Select(x => x.Id)
                             .Distinct()
                             .ToList();

        var allAnime = context.AniListAnimeStorage.AsQueryable();

        await context.GenerateAnimePlaceholdersAsync<AniListAnimeStorageModel, DomainAnime>(PerformanceManager, animeIds, allAnime, Provider, anime => new AniListAnimeStorageModel(anime)).ConfigureAwait(false);

        var allSeiyuu = context.AniListSeiyuuStorage.AsQueryable();

        await context.GenerateSimpleSeiyuuPlaceholder<AniListSeiyuuStorageModel, DomainSeiyuu>(models, allSeiyuu, PerformanceManager, (information, lastUpdate) => new AniListSeiyuuStorageModel(information, lastUpdate)).ConfigureAwait(false);
    }

    protected override AniListCharacterStorageModel CreateNewEntity(DomainCharacter model) => new AniListCharacterStorageModel(model);

    /// <summary>
    /// Favorites are read without change tracking and only where a favorite row exists and is
    /// flagged.
    /// </summary>
    protected override IQueryable<AniListCharacterStorageModel> GetFavoriteBase(HyperContext context) => GetMainStorageTable(context)
                                                                                                            .AsNoTracking()
                                                                                                            .Where(x => x.Favorite != null && x.Favorite.IsFavorite);

    protected override DbSet<AniListCharacterStorageModel> GetMainStorageTable(HyperContext context) => context.AniListCharacterStorage;

    /// <summary>
    /// The read path hides placeholder rows. It loads anime joins and the favorite row but not
    /// seiyuu joins.
    /// </summary>
    protected override IQueryable<AniListCharacterStorageModel> GetMainTableQueryable(DbSet<AniListCharacterStorageModel> dbSet) => dbSet.AsSplitQuery()
                                                                                                                                          .Where(x => x.IsPlaceholder == false)
                                                                                                                                          .Include(x => x.AniListAnimeJoins)
                                                                                                                                          .Include(x => x.Favorite);

    /// <summary>
    /// The update path has no placeholder filter and also loads seiyuu joins, so the join checks
    /// made during population can see the links that already exist.
    /// </summary>
    protected override IQueryable<AniListCharacterStorageModel> GetMainTableUpdateQueryable(HyperContext context) => context.AniListCharacterStorage.AsSplitQuery()
                                                                                                                           .Include(x => x.AniListAnimeJoins)
                                                                                                                           .Include(x => x.SeiyuuJoins)
                                                                                                                           .Include(x => x.Favorite);

    /// <summary>
    /// Gets or creates an anime row for each anime in the character's animeography, passing
    /// _preloadedAnime (null for small batches), and then links each of those rows to
    /// databaseEntity.
    /// </summary>
    private async Task PopulateAnimePlaceholdersAsync(HyperContext context, DomainCharacter character, AniListCharacterStorageModel databaseEntity)
    {
        var allAnimeQueryable = context.AniListAnimeStorage.AsSplitQuery()
                                       .Include(x => x.CharacterJoins);

        var allAnimeIds = character.Animeography.Select(x => x.Id)
                                   .ToList();

        var animeList = await PlaceholderBuilder<AniListAnimeStorageModel, DomainAnime>.GetOrCreatePlaceholdersAsync(allAnimeQueryable, context.AniListAnimeStorage, _preloadedAnime, allAnimeIds,
                                                                                                   id =>
                                                                                                   {
                                                                                                       // The id comes from this same animeography, so First
                                                                                                       // finds a match.
                                                                                                       var anime = character.Animeography.First(x => x.Id == id);

                                                                                                       // An anime with an empty name is given
                                                                                                       // StaticStrings.Unknown before its placeholder is
                                                                                                       // built. This changes the domain object itself.
                                                                                                       if (string.IsNullOrEmpty(anime.Name))
                                                                                                           anime.Name = StaticStrings.Unknown;

                                                                                                       return new AniListAnimeStorageModel(anime, character.LastUpdate);
                                                                                                   })
                                                      .ConfigureAwait(false);

        foreach (var anime in character.Animeography)
        {
            var databaseAnime = animeList.First(x => x.Id == anime.Id);

            // A join is added only when none of the placeholder's loaded character joins carries
            // this character's id, so re-running an update for the same character does not duplicate
            // the anime link.
            if (databaseAnime.CharacterJoins is null || databaseAnime.CharacterJoins.All(x => x.CharacterId != databaseEntity.Id))
                AniListJoinBuilder.BuildAnimeToCharacterJoin(databaseAnime, databaseEntity, anime.RoleType);
        }
    }

    /// <summary>
    /// Anime links are built before seiyuu links. Both attach to the same databaseEntity.
    /// </summary>
    protected override async Task PopulatePlaceholders(HyperContext context, DomainCharacter model, AniListCharacterStorageModel databaseEntity)
    {
        await PopulateAnimePlaceholdersAsync(context, model, databaseEntity).ConfigureAwait(false);

        await PopulateSeiyuuPlaceholdersAsync(context, model, databaseEntity).ConfigureAwait(false);
    }

    /// <summary>
    /// Works like the anime population, but on character.Seiyuu and _preloadedSeiyuu. No default
    /// name is applied when creating seiyuu placeholders.
    /// </summary>
    private async Task PopulateSeiyuuPlaceholdersAsync(HyperContext context, DomainCharacter character, AniListCharacterStorageModel databaseEntity)
    {
        var allSeiyuuQueryable = context.AniListSeiyuuStorage.AsSplitQuery()
                                        .Include(x => x.CharacterJoins);

        var allSeiyuuIds = character.Seiyuu.Select(x => x.Id)
                                    .ToList();

        var seiyuuList = await PlaceholderBuilder<AniListSeiyuuStorageModel, DomainSeiyuu>.GetOrCreatePlaceholdersAsync(allSeiyuuQueryable, context.AniListSeiyuuStorage, _preloadedSeiyuu, allSeiyuuIds,
                                                                                                      id => new AniListSeiyuuStorageModel(character.Seiyuu.First(x => x.Id == id), character.LastUpdate))
                                                         .ConfigureAwait(false);

        foreach (var seiyuuId in character.Seiyuu.Select(x => x.Id))
        {
            var seiyuu = seiyuuList.First(x => x.Id == seiyuuId);

            // A join is added only when none of the seiyuu's loaded character joins carries this
            // character's id, which keeps repeated updates from adding a second character link.
            if (seiyuu.CharacterJoins is null || seiyuu.CharacterJoins.All(x => x.AniListCharacterId != databaseEntity.Id))
                AniListJoinBuilder.BuildCharacterToSeiyuuJoin(databaseEntity, seiyuu);
        }
    }

    /// <summary>
    /// Loads, in chunks of PerformanceManager.BatchSize, the anime referenced by the models along
    /// with their character joins. The result replaces _preloadedAnime.
    /// </summary>
    private async Task PreloadAnimeAsync(HyperContext context, IEnumerable<DomainCharacter> models)
    {
        var animeIds = models.GetAnimeIds();

        Logger.Information("Pre-loading {AnimeCount} anime entries", animeIds.Count);

        var animes = await AssociationLoader<AniListAnimeStorageModel, DomainAnime>.LoadAssociatedEntriesAsync(context.AniListAnimeStorage.AsSplitQuery()
                                                                                                                      .Include(x => x.CharacterJoins),
                                                                                                 animeIds, PerformanceManager.BatchSize)
                                                    .ConfigureAwait(false);

        _preloadedAnime = animes;
    }

    /// <summary>
    /// Preloading only happens when the batch is at least BatchSize. With a BatchSize of 500, a
    /// batch of 200 characters skips it and leaves both fields unchanged, so the populate methods
    /// receive null lists unless a previous preload was never unloaded.
    /// </summary>
    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<DomainCharacter> models)
    {
        if (models.Count < PerformanceManager.BatchSize)
            return;

        await PreloadAnimeAsync(context, models).ConfigureAwait(false);

        await PreloadSeiyuuAsync(context, models).ConfigureAwait(false);
    }

    /// <summary>
    /// Loads the seiyuu referenced by the models in the same chunked way and stores them in
    /// _preloadedSeiyuu.
    /// </summary>
    private async Task PreloadSeiyuuAsync(HyperContext context, IEnumerable<DomainCharacter> models)
    {
        var seiyuuIds = models.GetSeiyuuIds();

        Logger.Information("Pre-loading {SeiyuuCount} seiyuu", seiyuuIds.Count);

        var seiyuu = await AssociationLoader<AniListSeiyuuStorageModel, DomainSeiyuu>.LoadAssociatedEntriesAsync(context.AniListSeiyuuStorage.AsSplitQuery()
                                                                                                                        .Include(x => x.CharacterJoins),
                                                                                                    seiyuuIds, PerformanceManager.BatchSize)
                                                      .ConfigureAwait(false);

        _preloadedSeiyuu = seiyuu;
    }

    /// <summary>
    /// Creates the favorite row the first time it is needed, then sets its flag. Clearing a
    /// favorite keeps the row but sets the flag to false, which GetFavoriteBase excludes.
    /// </summary>
    protected override void SetFavorite(AniListCharacterStorageModel storageModel, bool isFavorite)
    {
        storageModel.Favorite ??= new UserAniListCharacterFavoriteStorageModel();

        storageModel.Favorite.IsFavorite = isFavorite;
    }

    /// <summary>
    /// Clearing both lists stops a later batch that skips preloading from reading rows loaded for a
    /// different batch.
    /// </summary>
    protected override Task UnloadPlaceholderDataAsync()
    {
        _preloadedAnime = null;
        _preloadedSeiyuu = null;

        return Task.CompletedTask;
    }

    #endregion
}
