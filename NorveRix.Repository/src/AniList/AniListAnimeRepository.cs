/*
 * Stores AniList anime records in the database and keeps their related rows linked: episode
 * screening dates, characters, seiyuu and the matching MAL anime. The class plugs into
 * AnimeRepositoryBase through overrides that pick the table, filter queries, build entities,
 * decide when a record needs refreshing and fill in related data. PreloadPlaceholderDataAsync
 * fills two cached lists of characters and seiyuu, which the placeholder lookups pass to
 * PlaceholderBuilder. MAL placeholders created along the way are kept in a third list, and
 * UnloadPlaceholderDataAsync clears all three. The public query methods each open their own
 * context, read from it and dispose it.
 */
using NorveRix.Database.AniList;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.MyAnimeList;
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
using Microsoft.EntityFrameworkCore.Query;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.AniList;

/// <summary>
/// Registered as a singleton, so the three cache fields below belong to one shared instance and
/// keep their contents between calls until UnloadPlaceholderDataAsync resets them.
/// </summary>
[AutomaticContainerRegistration(typeof(IAniListAnimeRepository), ServiceReuse.Singleton)]
public class AniListAnimeRepository : AnimeRepositoryBase<AniListAnimeStorageModel, DomainAnime>, IAniListAnimeRepository
{
    /// <summary>
    /// MAL placeholders created by HandleMalAssociationAsync in the current run. A database query
    /// cannot see rows that are added but not yet saved, so a second anime pointing at the same MAL
    /// id finds its placeholder here instead.
    /// </summary>
    List<MalAnimeStorageModel>? _malPlaceholders;

    /// <summary>
    /// Filled by PreloadCharactersAsync with characters and their anime and seiyuu joins. It is
    /// null when nothing has been preloaded.
    /// </summary>
    List<AniListCharacterStorageModel>? _preloadedCharacters;
    IList<AniListSeiyuuStorageModel>? _preloadedSeiyuu;

    public AniListAnimeRepository(
        IHyperContextFactory hyperContextFactory,
        IPerformanceManager performanceManager,
        ILogger logger)
        : base(
            hyperContextFactory,
            performanceManager,
            logger.ForContext<AniListAnimeRepository>(),
            DataProviders.AniList,
            DataTypes.Anime)
    {
    }

    /// <summary>
    ///     This method retrieves a dictionary mapping anime IDs to their total episode counts.
    /// </summary>
    /// <returns>
    ///     Dictionary where Key = Anime ID (AniList ID), Value = TotalEpisodes or null.
    /// </returns>
    public async Task<Dictionary<int, int?>> GetExpectedEpisodesForAllAnimeAsync()
    {
        // GetMainStorageTable returns the raw set, so placeholder rows and every id are included
        // here, unlike the filtered GetMainTableQueryable.
        await using var context = HyperContextFactory.CreateHyperContext();
        
        // Only Id and TotalEpisodes are fetched from the database; the dictionary is then built in
        // memory from that list.
        return (await GetMainStorageTable(context)
            .AsNoTracking()
            .Select(a => new { a.Id, a.TotalEpisodes })
            .ToListAsync())
            .ToDictionary(x => x.Id, x => x.TotalEpisodes);
    }

    public async Task<List<int>> GetIdsForAnimeWithoutMappingsAsync()
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // GetMainTableQueryable keeps only rows with a positive id that are not placeholders, so
        // those rows never appear in the result.
        return await GetMainTableQueryable(context.AniListAnimeStorage)
            .AsNoTracking()
            .Where(x => x.Mappings.Count == 0)
            .Select(x => x.Id)
            .ToListAsync()
            .ConfigureAwait(false);
    }

    public async Task<List<int>> GetProviderIdsByMalIdsAsync(List<int> malIds)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // Loads the MAL rows whose id is in malIds together with their linked AniList anime. MAL
        // ids that are not stored add nothing to the result.
        List<MalAnimeStorageModel> malAnimeStorageModels = await context.MalAnimeStorage.AsNoTracking()
            .Include(malAnimeStorageModel => malAnimeStorageModel.AniListAnime)
            .Where(x => malIds.Contains(x.Id)).ToListAsync().ConfigureAwait(false);

        if (malAnimeStorageModels.Count == 0)
        {
            return [];
        }

        // One MAL row can link several AniList anime, and all of their ids are returned without
        // removing duplicates.
        return malAnimeStorageModels.SelectMany(x => x.AniListAnime).Select(x => x.Id).ToList();
    }

    public async Task<List<int>> GetShowsByTitleMatchAsync(string titleToSearch)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();

        // Lower-cases both sides, so the title must equal the search text exactly apart from case;
        // for example, "Naruto" matches "NARUTO" but not "Naruto Shippuden". Placeholder rows are
        // not filtered out.
        return await context
            .AniListAnimeStorage.Where(x => x.Title.ToLower() == titleToSearch.ToLower())
            .Select(x => x.Id)
            .Distinct()
            .ToListAsync()
            .ConfigureAwait(false);
    }

    public async Task<string?> GetAniListTitleByIdAsync(int aniListId)
    {
        await using HyperContext context = HyperContextFactory.CreateHyperContext();
        
        // Returns null when no row has this id.
        return await context.AniListAnimeStorage
            .AsNoTracking()
            .Where(x => x.Id == aniListId)
            .Select(x => x.Title)
            .FirstOrDefaultAsync();
    }

    protected override async Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainAnime model,
        AniListAnimeStorageModel storageEntity)
    {
        // Loads the stored screening dates for this anime with tracking, so changes made by Update
        // are written when the context saves.
        List<EpisodeScreeningDateStorageModel> existingScreeningDates = await context.EpisodeScreeningDateStorage
            .Where(x => x.EpisodeToAnime != null && x.EpisodeToAnime.Provider == model.Provider &&
                        x.EpisodeToAnime.AniListAnimeId == model.Id)
            .ToListAsync()
            .ConfigureAwait(false);

        // Incoming dates are matched to stored ones by episode number. A match is updated in
        // place, and a missing episode gets a new row attached through the anime. Stored dates
        // that are absent from the model are left alone.
        foreach (DomainAiringSchedule entry in model.ScreeningDates)
        {
            EpisodeScreeningDateStorageModel? screeningDate =
                existingScreeningDates.Find(x => x.EpisodeNumber == entry.EpisodeNumber);

            if (screeningDate is not null)
            {
                screeningDate.Update(entry);
            }
            else
            {
                var newScreeningDate = new EpisodeScreeningDateStorageModel(entry);
                storageEntity.BuildAnimeToScreeningDateBridge(newScreeningDate);
            }
        }
    }

    protected override bool AnimeUpdateRequiredCheck(DomainAnime model)
    {
        // A null model or a missing EndDate always counts as needing an update.
        if (model is null || model.EndDate is null)
        {
            return true;
        }

        // An unfinished show is refreshed weekly. For example, with EndDate next month and
        // LastUpdate ten days ago this returns true, but with LastUpdate three days ago it returns
        // false. A show whose EndDate has passed is never refreshed by this check.
        if (DateTime.Now < model.EndDate && DateTime.Now - model.LastUpdate > TimeSpan.FromDays(7))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Creates placeholder rows in bulk for the MAL ids, characters and seiyuu that the whole batch
    /// refers to, in three passes, before single records are processed.
    /// </summary>
    protected override async Task BatchGeneratePlaceholdersAsync(HyperContext context, IList<DomainAnime> models)
    {
        // An anime without a MAL link gives the value 0, and Distinct leaves a single entry for
        // all of them.
        List<int> malIds = models.Select(x => x.Resources.AniListMalId ?? 0).Distinct().ToList();
        IQueryable<MalAnimeStorageModel> malAnimeStorage =
            context.MalAnimeStorage.AsQueryable();
        await context.GenerateAnimePlaceholdersAsync<MalAnimeStorageModel, DomainAnime>(
                PerformanceManager,
                malIds,
                malAnimeStorage,
                DataProviders.Mal,
                anime => new MalAnimeStorageModel(anime))
            .ConfigureAwait(false);

        IQueryable<AniListCharacterStorageModel> aniListCharacterStorage =
            context.AniListCharacterStorage.AsSplitQuery();
        await context.GenerateCharacterPlaceholderAsync<AniListCharacterStorageModel, DomainCharacter>(
                models,
                aniListCharacterStorage,
                PerformanceManager,
                character => new AniListCharacterStorageModel(character),
                isPlaceholder: true)
            .ConfigureAwait(false);

        IQueryable<AniListSeiyuuStorageModel> aniListSeiyuuStorage =
            context.AniListSeiyuuStorage.AsSplitQuery();
        await context.GenerateSeiyuuPlaceholders<AniListSeiyuuStorageModel, DomainSeiyuu>(
                models,
                aniListSeiyuuStorage,
                PerformanceManager,
                seiyuu => new AniListSeiyuuStorageModel(seiyuu),
                true)
            .ConfigureAwait(false);
    }

    protected override AniListAnimeStorageModel CreateNewEntity(DomainAnime model)
    {
        return new AniListAnimeStorageModel(model);
    }

    protected override DbSet<AniListAnimeStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.AniListAnimeStorage;
    }

    protected override IQueryable<AniListAnimeStorageModel> GetMainTableQueryable(
        DbSet<AniListAnimeStorageModel> dbSet)
    {
        // The visible table holds rows with a positive id that are not placeholders.
        return dbSet.AsQueryable()
            .Where(x => x.Id > 0 && !x.IsPlaceholder);
    }

    protected override IQueryable<AniListAnimeStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        // Unlike GetMainTableQueryable, this query keeps placeholder rows; only the positive-id
        // rule applies.
        return context.AniListAnimeStorage.AsQueryable()
            .Where(x => x.Id > 0);
    }

    /// <summary>
    /// Nothing happens when the anime has no MAL id. Otherwise the stored MAL row is looked up
    /// first and then the run cache. When neither holds it, a placeholder with an empty title is
    /// created and cached.
    /// </summary>
    async Task HandleMalAssociationAsync(HyperContext context, DomainAnime model,
        AniListAnimeStorageModel storageEntity)
    {
        if (model.Resources.AniListMalId.HasValue)
        {
            // The cache is created on first use and set back to null by
            // UnloadPlaceholderDataAsync.
            _malPlaceholders ??= [];

            MalAnimeStorageModel? malAnime = (await context.MalAnimeStorage
                    .FirstOrDefaultAsync(x => x.Id == model.Resources.AniListMalId)
                    .ConfigureAwait(false))
                ?? _malPlaceholders.Find(x => x.Id == model.Resources.AniListMalId);

            if (malAnime is not null)
            {
                // An existing MAL row or cached placeholder needs only the foreign key set, and no
                // new row is made.
                storageEntity.MalId = malAnime.Id;
                return;
            }

            IList<MalAnimeStorageModel> malPlaceholders = await PlaceholderBuilder<MalAnimeStorageModel, DomainAnime>
                .GetOrCreatePlaceholdersAsync(
                    context.MalAnimeStorage.AsQueryable(),
                    context.MalAnimeStorage,
                    [model.Resources.AniListMalId.Value],
                    animeId => new MalAnimeStorageModel(new DomainAnime
                    {
                        Id = animeId,
                        Title = string.Empty,
                        Provider = DataProviders.Mal,
                        LastUpdate = DateTime.Now,
                        IsPlaceholder = true,
                    }))
                .ConfigureAwait(false);

            storageEntity.MalId = model.Resources.AniListMalId.Value;
            // Cached so that a later anime in the same run with this MAL id takes the branch above
            // instead of creating it again.
            _malPlaceholders.AddRange(malPlaceholders);
        }
    }

    /// <summary>
    /// Gets or creates a stored character for every character of the anime, checking the preloaded
    /// list first. It links each one to the anime unless a join already exists, then handles that
    /// character's seiyuu.
    /// </summary>
    async Task PopulateCharacterPlaceholderAsync(HyperContext context, DomainAnime anime,
        AniListAnimeStorageModel databaseEntity)
    {
        IIncludableQueryable<AniListCharacterStorageModel, ICollection<AniListAnimeToCharacterJoin>?> characterStorage =
            context.AniListCharacterStorage.AsSplitQuery()
                .Include(x => x.AniListAnimeJoins);

        List<int> characterIdsToTake = anime.Characters.Select(x => x.Id).ToList();

        IList<AniListCharacterStorageModel> dbCharacters =
            await PlaceholderBuilder<AniListCharacterStorageModel, DomainCharacter>
                .GetOrCreatePlaceholdersAsync(
                    characterStorage,
                    context.AniListCharacterStorage,
                    _preloadedCharacters,
                    characterIdsToTake,
                    id =>
                    {
                        // The factory runs only for ids that were not found, and builds the
                        // placeholder from the short character information carried by the anime.
                        DomainShortCharacterInformation character =
                            anime.Characters.First(x => x.Id == id);
                        
                        DomainCharacter placeholderCharacter = new(character, 
                            anime.Id, 
                            character.CharacterType, 
                            anime.LastUpdate)
                        {
                            IsPlaceholder = true,
                            Provider = DataProviders.AniList,
                        };
                        
                        AniListCharacterStorageModel placeholder = new(placeholderCharacter);
                        return placeholder;
                    }
                )
                .ConfigureAwait(false);
        
        foreach (DomainShortCharacterInformation character in anime.Characters)
        {
            // This relies on the builder returning an entry for every requested id.
            AniListCharacterStorageModel dbCharacter = dbCharacters.First(x => x.Id == character.Id);

            // A null join collection, as on a newly built placeholder, counts as not yet linked to
            // this anime.
            if (dbCharacter.AniListAnimeJoins is null ||
                dbCharacter.AniListAnimeJoins.All(x => x.AnimeId != anime.Id))
            {
                databaseEntity.BuildAnimeToCharacterJoin(dbCharacter, character.CharacterType);
            }

            await PopulatePlaceholderSeiyuuAsync(context, anime, character, dbCharacter, databaseEntity,
                    anime.LastUpdate)
                .ConfigureAwait(false);
        }
    }

    protected override async Task PopulatePlaceholders(HyperContext context, DomainAnime model,
        AniListAnimeStorageModel databaseEntity)
    {
        // Characters and their seiyuu are linked first, and the MAL association follows.
        await PopulateCharacterPlaceholderAsync(context, model, databaseEntity).ConfigureAwait(false);

        await HandleMalAssociationAsync(context, model, databaseEntity).ConfigureAwait(false);
    }

    async Task PopulatePlaceholderSeiyuuAsync(HyperContext context,
        DomainAnime anime,
        DomainShortCharacterInformation character,
        AniListCharacterStorageModel databaseCharacter,
        AniListAnimeStorageModel databaseEntity,
        DateTime lastUpdate)
    {
        // Both anime and character joins are loaded, because the loop below checks each of them
        // before creating a join.
        IIncludableQueryable<AniListSeiyuuStorageModel, ICollection<AniListCharacterToSeiyuuJoin>?> seiyuuStorage =
            context.AniListSeiyuuStorage.AsSplitQuery()
                .Include(x => x.AniListAnimeJoins)
                .Include(x => x.CharacterJoins);

        // Placeholders built for these ids carry the character id, the anime id and the anime's
        // last update time.
        List<int> seiyuuToTake = character.Seiyuu.Select(x => x.Id).ToList();
        IList<AniListSeiyuuStorageModel> dbSeiyuu =
            await PlaceholderBuilder<AniListSeiyuuStorageModel, DomainSeiyuu>
                .GetOrCreatePlaceholdersAsync(
                    seiyuuStorage,
                    context.AniListSeiyuuStorage,
                    _preloadedSeiyuu,
                    seiyuuToTake,
                    id => new AniListSeiyuuStorageModel(new DomainSeiyuu(
                        character.Seiyuu.First(x => x.Id == id),
                        character.Id,
                        anime.Id,
                        lastUpdate)
                    {
                        IsPlaceholder = true,
                        Provider = DataProviders.AniList,
                    }))
                .ConfigureAwait(false);

        // Seiyuu already joined to both this show and this character are skipped entirely, so
        // their roles are not updated again here.
        foreach (DomainShortSeiyuuInformation seiyuu in character.Seiyuu.Where(seiyuu =>
                     databaseEntity.SeiyuuJoins?.Any(x => x.AniListSeiyuuId == seiyuu.Id) is not true
                     || databaseCharacter.SeiyuuJoins?.Any(x => x.AniListSeiyuuId == seiyuu.Id) is not true))
        {
            // UpdateRoles runs for every seiyuu that passes the filter above, whether the row was
            // found or just created.
            AniListSeiyuuStorageModel seiyuuDatabaseModel = dbSeiyuu.First(x => x.Id == seiyuu.Id);
            seiyuuDatabaseModel.UpdateRoles(anime, character);

            // A null CharacterJoins collection counts as no link, so the join is built.
            if (seiyuuDatabaseModel.CharacterJoins?.All(x => x.AniListCharacterId != character.Id) ?? true)
            {
                databaseCharacter.BuildCharacterToSeiyuuJoin(seiyuuDatabaseModel);
            }

            // Execute this if the seiyuu is not yet associated with this anime
            if (seiyuuDatabaseModel.AniListAnimeJoins?.All(x => x.AniListAnimeId != databaseEntity.Id) ?? true)
            {
                databaseEntity.BuildAnimeToSeiyuuJoin(seiyuuDatabaseModel);
            }
        }
    }

    /// <summary>
    /// Collects the character ids of all models and loads the matching stored characters in chunks
    /// of PerformanceManager.BatchSize, with anime and seiyuu joins included. The result becomes
    /// the cache used by PopulateCharacterPlaceholderAsync.
    /// </summary>
    async Task PreloadCharactersAsync(HyperContext context, IEnumerable<DomainAnime> models)
    {
        List<int> charactersToTake = models.GetCharacterIds();

        Logger.Information("Pre-loading {CharacterCount} characters", charactersToTake.Count);

        List<AniListCharacterStorageModel> characters = await AssociationLoader<AniListCharacterStorageModel,
                DomainCharacter>
            .LoadAssociatedEntriesAsync(context.AniListCharacterStorage.AsSplitQuery()
                    .Include(x => x.AniListAnimeJoins)
                    .Include(x => x.SeiyuuJoins),
                charactersToTake,
                PerformanceManager.BatchSize)
            .ConfigureAwait(false);

        _preloadedCharacters = characters;
    }

    protected override async Task PreloadPlaceholderDataAsync(HyperContext context, IList<DomainAnime> models)
    {
        // Characters are preloaded first and seiyuu second, and each call replaces its cache
        // outright.
        await PreloadCharactersAsync(context, models).ConfigureAwait(false);

        await PreloadSeiyuuAsync(context, models).ConfigureAwait(false);
        Logger.Information("Pre-loading finished");
    }

    /// <summary>
    /// Collects the seiyuu ids of all models and loads the stored seiyuu in batches into the cache
    /// read by PopulatePlaceholderSeiyuuAsync. Only anime joins are included here.
    /// </summary>
    async Task PreloadSeiyuuAsync(HyperContext context, IEnumerable<DomainAnime> models)
    {
        List<int> seiyuuToTake = models.GetSeiyuuIds();

        Logger.Information("Pre-loading {SeiyuuCount} seiyuu", seiyuuToTake.Count);

        List<AniListSeiyuuStorageModel> seiyuu = await AssociationLoader<AniListSeiyuuStorageModel, DomainSeiyuu>
            .LoadAssociatedEntriesAsync(context.AniListSeiyuuStorage.AsSplitQuery()
                    .Include(x => x.AniListAnimeJoins),
                seiyuuToTake,
                PerformanceManager.BatchSize)
            .ConfigureAwait(false);

        _preloadedSeiyuu = seiyuu;
    }

    /// <summary>
    /// Clears all three caches, so entities loaded for one batch are not offered to the next one.
    /// </summary>
    protected override Task UnloadPlaceholderDataAsync()
    {
        _preloadedCharacters = null;
        _preloadedSeiyuu = null;
        _malPlaceholders = null;
        return Task.CompletedTask;
    }
}
