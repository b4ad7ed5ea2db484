/*
 * Stores AniDB anime and their titles, and links each anime to MAL anime, characters and seiyuu
 * while the base class runs bulk updates. Every public method creates its own HyperContext and
 * disposes it before returning. The title writers load or create the anime row, replace its whole
 * title list and save once; any exception is logged and reported as false. During updates,
 * PreloadPlaceholderDataAsync fills three cache fields, PopulatePlaceholders passes them to
 * PlaceholderBuilder, and UnloadPlaceholderDataAsync sets them back to null. Character and seiyuu
 * lookups run under ContextSemaphore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Database.Anidb;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.MyAnimeList;
using NorveRix.Database.ProviderBase;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Seiyuu;
using NorveRix.Repository.ExtensionMethods;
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
/// Registered with ServiceReuse.PerLifetime, so calls that resolve the same instance share the
/// three preload fields below.
/// </summary>
[AutomaticContainerRegistration(typeof(IAnidbAnimeRepository), ServiceReuse.PerLifetime)]
public sealed class AnidbAnimeRepository : AnimeRepositoryBase<AnidbAnimeStorageModel, DomainAnime>, IAnidbAnimeRepository {
    /// <summary>
    /// Character rows with their anime and seiyuu joins, loaded by PreloadCharactersAsync and
    /// passed to PlaceholderBuilder as its cache. Null before preloading and after
    /// UnloadPlaceholderDataAsync.
    /// </summary>
    private List<AnidbCharacterStorageModel>? _preloadedCharacters;
    /// <summary>
    /// MAL anime rows with their AniDB links, loaded by PreloadMalAnimeAsync.
    /// GenerateMalPlaceholdersAsync swaps a null value for an empty list.
    /// </summary>
    private List<MalAnimeStorageModel>? _preloadedMalAnime;
    /// <summary>
    /// Seiyuu rows with their anime joins, loaded by PreloadSeiyuuAsync and passed as the seiyuu
    /// cache.
    /// </summary>
    private IList<AnidbSeiyuuStorageModel>? _preloadedSeiyuu;

    /// <summary>
    /// Passes Anidb as the provider and Anime as the data type to the base class, and tags the
    /// logger with this type.
    /// </summary>
    public AnidbAnimeRepository(IHyperContextFactory hyperContextFactory, IPerformanceManager performanceManager, ILogger logger) : base(hyperContextFactory, performanceManager, logger.ForContext<AnidbAnimeRepository>(), DataProviders.Anidb, NorveRix.Models.Enumerations.DataTypes.Anime) { }

    /// <summary>
    /// Writes one anime's titles. The anime row is created first if it is missing. Returns true
    /// after the save, or false after logging if anything throws.
    /// </summary>
    public async Task<bool> AddOrUpdateTitlesAsync(AnidbTitleCollection titleCollection) {
        try {
            var context = HyperContextFactory.CreateHyperContext();
            await using var _ = context.ConfigureAwait(false);

            // The lookup has no placeholder filter, so an existing placeholder row gets its titles
            // updated instead of a duplicate row being added.
            var titleStorageModel = await context.AnidbAnimeStorage.AsSplitQuery()
                .Include(x => x.AnidbTitles)
                .FirstOrDefaultAsync(x => x.Id == titleCollection.Id).ConfigureAwait(false);
            // The new placeholder is tracked as Added, so the SaveChangesAsync call below inserts
            // it together with its titles.
            if (titleStorageModel is null)
                titleStorageModel = await CreateAnimePlaceholderAsync(context, titleCollection).ConfigureAwait(false);

            // Replaces the collection instead of merging into it. For example, existing titles A
            // and B with input B and C leave the navigation holding new objects for B and C only.
            titleStorageModel.AnidbTitles = titleCollection.Titles.Select(x => new AnidbTitleStorageModel(x, titleCollection.Id)).ToList();

            await context.SaveChangesAsync().ConfigureAwait(false);
            return true;
        } catch (Exception ex) {
            Logger.Error(ex, "An error occurred while updating the titles for {Provider} with Id {AnidbId}", Provider,
                         titleCollection.Id);
            return false;
        }
    }

    /// <summary>
    /// Batch form of AddOrUpdateTitlesAsync. Existing anime are loaded BatchSize ids at a time,
    /// every collection is applied in memory, and one SaveChangesAsync stores them all.
    /// </summary>
    public async Task<bool> BatchAddOrUpdateTitlesAsync(IList<AnidbTitleCollection> titleCollections) {
        try {
            var context = HyperContextFactory.CreateHyperContext();
            await using var _ = context.ConfigureAwait(false);

            var ids = titleCollections.Select(x => x.Id).ToList();
            List<AnidbAnimeStorageModel> preloadedAnime = await AssociationLoader<AnidbAnimeStorageModel, DomainAnime>.LoadAssociatedEntriesAsync(context.AnidbAnimeStorage
                                                                                                                                                       .AsSplitQuery()
                                                                                                                                                       .Include(x => x.AnidbTitles),
                                                                                                                                                   ids, PerformanceManager.BatchSize).ConfigureAwait(false);

            foreach (var entry in titleCollections) {
                // Linear search of the loaded rows, including placeholders added earlier in this
                // loop.
                var titleStorageModel = preloadedAnime.Find(x => x.Id == entry.Id);
                if (titleStorageModel is null) {
                    titleStorageModel = await CreateAnimePlaceholderAsync(context, entry).ConfigureAwait(false);
                    // Adding the new placeholder to the list makes a second collection with the
                    // same id in this batch reuse it. Otherwise a second row with that key would
                    // be added.
                    preloadedAnime.Add(titleStorageModel);
                }

                titleStorageModel.AnidbTitles = entry.Titles.Select(x => new AnidbTitleStorageModel(x, entry.Id)).ToList();
            }

            // Nothing is written until every collection has been applied. An exception at any
            // point skips the save and returns false.
            await context.SaveChangesAsync().ConfigureAwait(false);
            return true;
        } catch (Exception ex) {
            Logger.Error(ex, "An error occurred while batch adding/updating the titles for {Provider}", Provider);
            return false;
        }
    }

    /// <summary>
    /// Follows the MAL anime's AnidbAnime navigation to the linked AniDB ids. An unknown or
    /// unlinked malId gives an empty list.
    /// </summary>
    public async Task<List<int>> GetAnimeWithMalResourceAsync(int malId) {
        var context = HyperContextFactory.CreateHyperContext();
        await using var _ = context.ConfigureAwait(false);
        return await context.MalAnimeStorage.Where(x => x.Id == malId).SelectMany(x => x.AnidbAnime).Select(x => x.Id).ToListAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Maps each visible anime id to its TotalEpisodes, which stays null where the count is
    /// unknown. Placeholders and non-positive ids are left out by GetMainTableQueryable.
    /// </summary>
    public async Task<Dictionary<int, int?>> GetExpectedEpisodesForAllAnimeAsync() {
        var context = HyperContextFactory.CreateHyperContext();
        await using var _ = context.ConfigureAwait(false);

        var results = await GetMainTableQueryable(context.AnidbAnimeStorage).Select(x => new { x.Id, x.TotalEpisodes }).ToListAsync().ConfigureAwait(false);
        return results.ToDictionary(x => x.Id, x => x.TotalEpisodes);
    }

    /// <summary>
    /// Returns ids of visible anime whose Mappings collection is empty. The query is read-only, so
    /// nothing is tracked.
    /// </summary>
    public async Task<List<int>> GetIdsForAnimeWithoutMappingsAsync() {
        var context = HyperContextFactory.CreateHyperContext();
        await using var _ = context.ConfigureAwait(false);

        var animeWithNoMapping = await GetMainTableQueryable(context.AnidbAnimeStorage).AsNoTracking()
                                                                                       .Where(x => x.Mappings.Count == 0)
                                                                                       .Select(x => x.Id)
                                                                                       .ToListAsync().ConfigureAwait(false);
        return animeWithNoMapping;
    }

    /// <summary>
    /// Matches the whole title without regard to case by lowering both sides, so "Foo" matches
    /// "foo" but not "Foo Bar". Distinct keeps an anime that has the same text under several titles
    /// from being listed more than once.
    /// </summary>
    public async Task<List<int>> GetShowsByTitleMatchAsync(string titleToSearch) {
        var context = HyperContextFactory.CreateHyperContext();
        await using var _ = context.ConfigureAwait(false);

        var animeIds = await context.AnidbTitleStorage
                                    .Where(x => x.Title.ToLower() == titleToSearch.ToLower())
                                    .Select(x => x.AnidbAnimeId)
                                    .Distinct()
                                    .ToListAsync().ConfigureAwait(false);

        return animeIds;
    }

    /// <summary>
    /// The comparison is strictly greater, so titles stamped exactly at lastUpdate are excluded.
    /// Each anime id appears once however many of its titles changed.
    /// </summary>
    public async Task<List<int>> GetTitleIdsUpdatedAfterDateAsync(DateTime lastUpdate) {
        var context = HyperContextFactory.CreateHyperContext();
        await using var _ = context.ConfigureAwait(false);

        var animeIds = await context.AnidbTitleStorage.AsNoTracking()
                                    .Where(x => x.LastUpdate > lastUpdate)
                                    .Select(x => x.AnidbAnimeId)
                                    .Distinct()
                                    .ToListAsync().ConfigureAwait(false);

        return animeIds;
    }

    /// <summary>
    /// Returns null when the anime has no title rows. Otherwise the collection's IsDeleted and
    /// LastUpdate come from the first title the query returns.
    /// </summary>
    public async Task<AnidbTitleCollection?> GetTitlesByIdAsync(int id) {
        var context = HyperContextFactory.CreateHyperContext();
        await using var _ = context.ConfigureAwait(false);

        var titles = await context.AnidbTitleStorage.AsNoTracking()
                                  .Where(x => x.AnidbAnimeId == id)
                                  .Select(x => x.GetReadmodel())
                                  .ToListAsync().ConfigureAwait(false);

        if (titles.Count == 0)
            return null;

        return new AnidbTitleCollection {
            Id = id,
            Titles = titles,
            IsDeleted = titles[0].IsDeleted,
            LastUpdate = titles[0].LastUpdated
        };
    }

    /// <summary>
    /// AniDB anime have no extra data to write beyond what the base class stores.
    /// </summary>
    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainAnime model,
                                                           AnidbAnimeStorageModel storageEntity) => Task.CompletedTask;

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, a non-null model needs an EndDate in the future
    /// and a LastUpdate more than 7 days old. Examples: EndDate tomorrow with a 10-day-old update
    /// gives true, a null or past EndDate gives false, and a null model always gives true.
    /// </summary>
    protected override bool AnimeUpdateRequiredCheck(DomainAnime? model) {
        //NOTE: This check has an exception for any anime that is still airing since it must be browsable.
        return model is null || model.EndDate != null && DateTime.Now < model.EndDate &&
            DateTime.Now - model.LastUpdate > TimeSpan.FromDays(7);
    }

    /// <summary>
    /// Collects the distinct MAL ids across all models and generates MAL placeholders for them
    /// under the Mal provider. It then generates character and seiyuu placeholders from the same
    /// models.
    /// </summary>
    protected override async Task BatchGeneratePlaceholdersAsync(HyperContext context,
                                                                 IList<DomainAnime> models) {
        var malIds = models.SelectMany(x => x.Resources.MalIds).Distinct().ToList();
        var malAnimeContextQuery = context.MalAnimeStorage.AsQueryable();
        await context.GenerateAnimePlaceholdersAsync<MalAnimeStorageModel, DomainAnime>(PerformanceManager, malIds, malAnimeContextQuery,
                                                     DataProviders.Mal,
                                                     anime =>
                                                         new MalAnimeStorageModel(anime)).ConfigureAwait(false);

        var contextQuery = context.AnidbCharacterStorage.AsSplitQuery();
        await context.GenerateCharacterPlaceholderAsync<AnidbCharacterStorageModel, DomainCharacter>(models, contextQuery, PerformanceManager,
                                                        anime => new AnidbCharacterStorageModel(anime), true).ConfigureAwait(false);

        var seiyuuQuery = context.AnidbSeiyuuStorage.AsSplitQuery();
        await context.GenerateSeiyuuPlaceholders<AnidbSeiyuuStorageModel, DomainSeiyuu>(models, seiyuuQuery, PerformanceManager,
                                                 seiyuu => new AnidbSeiyuuStorageModel(seiyuu), true).ConfigureAwait(false);
    }

    /// <summary>
    /// Builds an anime row from the title collection and tracks it in the context without saving.
    /// The caller's SaveChangesAsync inserts it.
    /// </summary>
    private static async Task<AnidbAnimeStorageModel> //NOSONAR
        CreateAnimePlaceholderAsync(HyperContext context,
                                    AnidbTitleCollection titleCollection) {
        AnidbAnimeStorageModel anidbAnimePlaceholder;
        anidbAnimePlaceholder = new AnidbAnimeStorageModel(titleCollection);
        await context.AnidbAnimeStorage.AddAsync(anidbAnimePlaceholder).ConfigureAwait(false);
        return anidbAnimePlaceholder;
    }

    /// <summary>
    /// A new storage row is built straight from the domain anime.
    /// </summary>
    protected override AnidbAnimeStorageModel CreateNewEntity(DomainAnime model) => new(model);

    /// <summary>
    /// Links the storage entity to every MAL id listed in the model's resources, fetching existing
    /// MAL rows or creating placeholders for ids that have none. Returns early when the model lists
    /// no MAL ids or all of them are already linked.
    /// </summary>
    private async Task GenerateMalPlaceholdersAsync(HyperContext context, DomainAnime model,
                                                    AnidbAnimeStorageModel storageEntity) {
        if (model.Resources.MalIds.Count == 0)
            return;

        // Gives PlaceholderBuilder a non-null cache when preloading did not run or the fields were
        // unloaded.
        _preloadedMalAnime ??= [];

        // NOTE: This should trim itself when a MAL anime is linked since it won't be an Initial ID anymore then.
        // Ids already linked to this entity are left out; the others are linked to their rows, and
        // ids with no row at all get placeholders.
        var newIds  = model.Resources.MalIds.Except(storageEntity.MalAnime?.Select(x => x.Id) ?? []).ToList();

        if (newIds.Count == 0)
            return;

        Logger.Verbose("Creating MAL placeholder for {MalIds}", newIds);
        // The query includes AnidbAnime so that rows fetched here carry their existing links. The
        // factory builds a placeholder with an empty title, the Mal provider and the current time
        // for each id that has no row.
        var malAnime = await PlaceholderBuilder<MalAnimeStorageModel, DomainAnime>.GetOrCreatePlaceholdersAsync(context.MalAnimeStorage.AsSplitQuery()
                                                                                                                      .Include(x => x.AnidbAnime),
                                                                                                                context.MalAnimeStorage, _preloadedMalAnime,
                                                                                                                newIds, id => {
                                                                                                                    return new MalAnimeStorageModel(
                                                                                                                        new DomainAnime {
                                                                                                                            Id             = id,
                                                                                                                            Title          = string.Empty,
                                                                                                                            Provider       = DataProviders.Mal,
                                                                                                                            LastUpdate     = DateTime.Now,
                                                                                                                            IsPlaceholder = true
                                                                                                                        });
                                                                                                                }).ConfigureAwait(false);

        // Adds each returned row to the entity unless the collection already contains it, and
        // creates the collection first when it is null.
        foreach (var anime in malAnime)
            if (storageEntity.MalAnime?.Contains(anime) != true) {
                storageEntity.MalAnime ??= [];
                storageEntity.MalAnime.Add(anime);
            }
    }

#pragma warning disable CS8603 // Possible null reference return.
    /// <summary>
    /// The main table for this repository is the AniDB anime set.
    /// </summary>
    protected override DbSet<AnidbAnimeStorageModel> GetMainStorageTable(HyperContext context) => context.AnidbAnimeStorage;

    /// <summary>
    /// The read view includes MalAnime and hides placeholders and rows with non-positive ids. The
    /// read methods above build on it.
    /// </summary>
    protected override IQueryable<AnidbAnimeStorageModel>
        GetMainTableQueryable(DbSet<AnidbAnimeStorageModel>
                                  dbSet) => dbSet.Include(x => x.MalAnime).AsQueryable()
                                                 .Where(x => x.Id > 0 && !x.IsPlaceholder);
#pragma warning restore CS8603 // Possible null reference return.

    /// <summary>
    /// The update view includes the MAL, character-join and seiyuu-join navigations that
    /// PopulatePlaceholders and its helpers read. Unlike GetMainTableQueryable, it does not filter
    /// out placeholders, only non-positive ids.
    /// </summary>
    protected override IQueryable<AnidbAnimeStorageModel> GetMainTableUpdateQueryable(HyperContext context) {
        var dbSet = context.AnidbAnimeStorage.AsSplitQuery();
        dbSet = dbSet.Include(x => x.MalAnime);
        dbSet = dbSet.Include(x => x.CharacterJoins);
        dbSet = dbSet.Include(x => x.SeiyuuJoins);
        return dbSet.AsQueryable().Where(x => x.Id > 0);
    }

    /// <summary>
    /// Gets or creates a row for each character of the anime and joins it to the anime where
    /// needed. It then handles that character's seiyuu. Characters missing from the database are
    /// created as full records from the short information, with IsPlaceholder false.
    /// </summary>
    private async Task PopulateCharacterPlaceholderAsync(HyperContext context, DomainAnime anime, AnidbAnimeStorageModel databaseEntity) {
        var contextQuery = context.AnidbCharacterStorage.AsSplitQuery()
                                  .Include(x => x.AnidbAnimeJoins);
        var characterIds = anime.Characters.Select(x => x.Id).ToList();
        IList<AnidbCharacterStorageModel> dbCharacters;
        try {
            // The fetch-or-create step is serialized with ContextSemaphore and always released in
            // finally.
            await ContextSemaphore.WaitAsync().ConfigureAwait(false);
            dbCharacters = await PlaceholderBuilder<AnidbCharacterStorageModel, DomainCharacter>.GetOrCreatePlaceholdersAsync(contextQuery,
                                                               context.AnidbCharacterStorage,
                                                               _preloadedCharacters, characterIds,
                                                               id => {
                                                                   var character = anime.Characters.First(x => x.Id == id);
                                                                   return new AnidbCharacterStorageModel(new DomainCharacter(character, anime.Id,
                                                                                                                             character.CharacterType, anime.LastUpdate) {
                                                                                                             IsPlaceholder = false,
                                                                                                             Provider = Provider
                                                                                                         });
                                                               }).ConfigureAwait(false);
        } finally {
            ContextSemaphore.Release();
        }

        foreach (var character in anime.Characters) {
            var databaseCharacter = dbCharacters.First(x => x.Id == character.Id);

            // A join is built when the character has no join list or none of its joins point at
            // this anime. Existing joins are left unchanged.
            if (databaseCharacter.AnidbAnimeJoins?.All(x => x.AnimeId != anime.Id) ?? true)
                AnidbJoinBuilder.BuildAnimeToCharacterJoin(databaseEntity, databaseCharacter, character.CharacterType);

            // Seiyuu are handled per character, after that character's join exists, because they
            // are joined to both the character and the anime.
            await PopulatePlaceholderSeiyuuAsync(context, anime, character, databaseCharacter, databaseEntity, anime.LastUpdate).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Characters and their seiyuu are processed first, then the MAL links.
    /// </summary>
    protected override async Task PopulatePlaceholders(HyperContext context, DomainAnime model,
                                                       AnidbAnimeStorageModel databaseEntity) {
        await PopulateCharacterPlaceholderAsync(context, model, databaseEntity).ConfigureAwait(false);
        await GenerateMalPlaceholdersAsync(context, model, databaseEntity).ConfigureAwait(false);
    }

    /// <summary>
    /// Gets or creates seiyuu rows for one character under the same semaphore. It then updates
    /// roles and builds missing character and anime joins for the seiyuu selected below.
    /// </summary>
    private async Task PopulatePlaceholderSeiyuuAsync(HyperContext context, DomainAnime anime, DomainShortCharacterInformation character,
                                                      AnidbCharacterStorageModel databaseCharacter, AnidbAnimeStorageModel databaseEntity,
                                                      DateTime lastUpdate) {
        var contextQuery = context.AnidbSeiyuuStorage.AsSplitQuery()
                                  .Include(x => x.AnidbAnimeJoins)
                                  .Include(x => x.CharacterJoins);

        var seiyuuIds = character.Seiyuu.Select(x => x.Id).ToList();
        IList<AnidbSeiyuuStorageModel> dbSeiyuu;
        try {
            await ContextSemaphore.WaitAsync().ConfigureAwait(false);
            dbSeiyuu = await PlaceholderBuilder<AnidbSeiyuuStorageModel, DomainSeiyuu>.GetOrCreatePlaceholdersAsync(contextQuery,
                                                         context.AnidbSeiyuuStorage, _preloadedSeiyuu, seiyuuIds,
                                                         id => {
                                                             // New seiyuu rows are built as full records from the
                                                             // short information, tied to this character, this
                                                             // anime and the given update time.
                                                             var seiyuu = character.Seiyuu.First(x => x.Id == id);
                                                             return new AnidbSeiyuuStorageModel(new DomainSeiyuu(seiyuu, character.Id, anime.Id, lastUpdate) {
                                                                                                    IsPlaceholder = false
                                                                                                });
                                                         }).ConfigureAwait(false);
        } finally {
            ContextSemaphore.Release();
        }

        // Seiyuu this anime and this character are both already joined to are skipped completely,
        // so their roles are not updated again for this character. Only seiyuu that are new to the
        // anime or to the character get UpdateRoles and join building.
        foreach (var seiyuu in character.Seiyuu.Where(seiyuu => databaseEntity.SeiyuuJoins?.Any(x => x.AnidbSeiyuuId == seiyuu.Id) != true
                                                                || databaseCharacter.SeiyuuJoins?.Any(x => x.AnidbSeiyuuId == seiyuu.Id) != true)) {
            var databaseSeiyuu = dbSeiyuu.First(x => x.Id == seiyuu.Id);
            databaseSeiyuu.UpdateRoles(anime, character);

            // Builds the character join only when the seiyuu has no join list or none of its joins
            // point at this character.
            if (databaseSeiyuu.CharacterJoins?.All(x => x.AnidbCharacterId != character.Id) ?? true)
                AnidbJoinBuilder.BuildCharacterToSeiyuuJoin(databaseCharacter, databaseSeiyuu);

            // Builds the anime join under the same rule, using this anime's id.
            if (databaseSeiyuu.AnidbAnimeJoins?.All(x => x.AnidbAnimeId != databaseEntity.Id) ?? true)
                AnidbJoinBuilder.BuildAnimeToSeiyuuJoin(databaseEntity, databaseSeiyuu);
        }
    }

    /// <summary>
    /// Loads the characters of all models, BatchSize ids at a time, with their anime and seiyuu
    /// joins, and stores them as the character cache.
    /// </summary>
    private async Task PreloadCharactersAsync(HyperContext context, IEnumerable<DomainAnime> models) {
        var ids = models.GetCharacterIds();
        Logger.Information("Pre-loading {CharacterCount} characters", ids.Count);
        var characters = await AssociationLoader<AnidbCharacterStorageModel, DomainCharacter>.LoadAssociatedEntriesAsync(context.AnidbCharacterStorage
                                                                                                                               .AsSplitQuery()
                                                                                                                               .Include(x => x.AnidbAnimeJoins)
                                                                                                                               .Include(x => x.SeiyuuJoins),
                                                                                                                           ids, PerformanceManager.BatchSize).ConfigureAwait(false);
        _preloadedCharacters = characters;
    }

    /// <summary>
    /// Loads the MAL rows for every MAL id across the models, with their AniDB links. The logged
    /// count counts an id once for each model that lists it.
    /// </summary>
    private async Task PreloadMalAnimeAsync(HyperContext context, IEnumerable<DomainAnime> models) {
        var ids = models.SelectMany(x => x.Resources.MalIds).ToList();
        Logger.Information("Pre-loading {MalAnimeCount} MAL entries", ids.Count);
        var malAnimes = await AssociationLoader<MalAnimeStorageModel, DomainAnime>.LoadAssociatedEntriesAsync(context.MalAnimeStorage.AsSplitQuery()
                                                                                                                   .Include(x => x.AnidbAnime), ids,
                                                                                                              PerformanceManager.BatchSize).ConfigureAwait(false);
        _preloadedMalAnime = malAnimes;
    }

    /// <summary>
    /// Fills all three caches one after another on the same context, in the order characters,
    /// seiyuu, MAL anime.
    /// </summary>
    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<DomainAnime> models) {
        await PreloadCharactersAsync(context, models).ConfigureAwait(false);
        await PreloadSeiyuuAsync(context, models).ConfigureAwait(false);
        await PreloadMalAnimeAsync(context, models).ConfigureAwait(false);

        Logger.Information("Pre-loading finished");
    }

    /// <summary>
    /// Loads the seiyuu of all models with their anime joins and stores them as the seiyuu cache.
    /// </summary>
    private async Task PreloadSeiyuuAsync(HyperContext context, IEnumerable<DomainAnime> models) {
        var ids = models.GetSeiyuuIds();
        Logger.Information("Pre-loading {SeiyuuCount} seiyuu", ids.Count);
        var seiyuus = await AssociationLoader<AnidbSeiyuuStorageModel, DomainSeiyuu>.LoadAssociatedEntriesAsync(context.AnidbSeiyuuStorage.AsSplitQuery()
                                                                                                                    .Include(x => x.AnidbAnimeJoins),
                                                                                                                ids, PerformanceManager.BatchSize).ConfigureAwait(false);
        _preloadedSeiyuu = seiyuus;
    }

    /// <summary>
    /// Drops all three caches so that a later preload starts with fresh data. The method completes
    /// synchronously.
    /// </summary>
    protected override Task UnloadPlaceholderDataAsync() {
        _preloadedCharacters = null;
        _preloadedSeiyuu     = null;
        _preloadedMalAnime   = null;
        return Task.CompletedTask;
    }
}
