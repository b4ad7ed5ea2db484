/*
 * Stores and reads a user's known files, AniDB episodes and a record of AniDB lookups for files
 * that were not found, using Entity Framework Core through a context factory. The class is
 * registered as a singleton, so each method creates and disposes its own HyperContext instead of
 * keeping one. Known files are looked up by ED2K hash plus size, and are saved through the
 * inherited AddOrUpdateAsync; the overrides at the end give RepositoryBase the main table, the key
 * lookup and new entities, while additional data and placeholders are no-ops. Read methods use
 * AsNoTracking; write methods load tracked entities and save changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Database.Anidb;
using NorveRix.Database.Context;
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Anidb;
using NorveRix.Database.User.Files;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Anidb;
using NorveRix.Models.Files;
using NorveRix.Models.MediaInfo;
using NorveRix.Repository.Interfaces.Files;
using NorveRix.Repository.RepositoryBase;
using Microsoft.EntityFrameworkCore;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Files;

[AutomaticContainerRegistration(typeof(IKnownFileRepository), ServiceReuse.Singleton)]
public class KnownFileRepository : RepositoryBase<UserKnownFileStorageModel, DomainKnownFileModel>,
    IKnownFileRepository
{
    public KnownFileRepository(IHyperContextFactory hyperContextFactory, Serilog.ILogger logger)
        : base(hyperContextFactory, logger.ForContext<KnownFileRepository>(), DataProviders.Anidb, DataTypes.File)
    {
    }

    /// <summary>
    /// Returns false with a warning when no file matches ed2K and size. Otherwise the loaded entity
    /// only serves to build a read model; the MyList id and the local time are set on that model
    /// and persisted through the inherited AddOrUpdateAsync, while this method's own context never
    /// calls SaveChanges.
    /// </summary>
    public async Task<bool> AddMyListIdToEpisodeFileAsync(string ed2K, long size, int listId)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var currentModel = await context.UserKnownFileStorage.Include(x => x.AnidbAnimeStorage)
            .FirstOrDefaultAsync(x => x.Ed2K == ed2K && x.Size == size).ConfigureAwait(false);

        if (currentModel is null)
        {
            Logger.Warning("Could not find requested file with {ED2K} and {Size}", ed2K, size);
            return false;
        }

        var dm = currentModel.GetReadmodel();
        var fd = dm.FileDetails;
        fd.MyListId = listId;
        fd.MyListDate = DateTime.Now;

        await AddOrUpdateAsync(dm).ConfigureAwait(false);

        return true;
    }

    /// <summary>
    /// Inserts or updates an AniDB episode by its Id. A new episode whose anime (episode.AnidbId)
    /// is not stored yet gets an anime row built from the episode attached, so both rows are added
    /// by the single SaveChanges; if the anime exists only the episode is added.
    /// </summary>
    public async Task AddOrUpdateAnidbEpisodeAsync(AnidbEpisode episode)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var currentModel = await context.AnidbEpisodeStorage.FirstOrDefaultAsync(x => x.Id == episode.Id)
            .ConfigureAwait(false);

        if (currentModel is null)
        {
            currentModel = new AnidbEpisodeStorageModel(episode);

            var anidbEntryExists = await CheckIfAnidbEntryExistsAsync(context, episode.AnidbId).ConfigureAwait(false);

            if (anidbEntryExists == false)
                currentModel.AnidbAnime = new AnidbAnimeStorageModel(episode);
            _ = await context.AnidbEpisodeStorage.AddAsync(currentModel).ConfigureAwait(false);
        }
        else
            currentModel.Update(episode);

        _ = await context.SaveChangesAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Returns (WasFound, LookupAttempts, LastLookupAttempt) for the fingerprint and size. With no
    /// record the result is (false, 0, null); a stored record always has at least one attempt, so
    /// zero attempts means no lookup was recorded.
    /// </summary>
    public async Task<(bool, int, DateTime?)> AnidbFileNotFoundCheckAttemptsAsync(string fingerprint, long size)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var currentInfo = await context.UserAnidbFileNotFoundStorage.AsNoTracking().FirstOrDefaultAsync(x =>
            x.Fingerprint == fingerprint && x.Size == size).ConfigureAwait(false);

        return currentInfo == null
            ? (false, 0, null)
            : (currentInfo.WasFound, currentInfo.LookupAttempts, currentInfo.LastLookupAttempt);
    }

    /// <summary>
    /// The first failure creates a record with one attempt; each later call adds one and stamps the
    /// local time. Example: three calls leave LookupAttempts at 3 and WasFound false.
    /// </summary>
    public async Task AnidbFileNotFoundIncreaseFailedAttemptsAsync(string fingerprint, long size)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var currentInfo = await context.UserAnidbFileNotFoundStorage.FirstOrDefaultAsync(x =>
            x.Fingerprint == fingerprint && x.Size == size).ConfigureAwait(false);

        if (currentInfo == null)
        {
            currentInfo = new UserAnidbFileNotFoundStorageModel
            {
                Fingerprint = fingerprint,
                Size = size,
                LastLookupAttempt = DateTime.Now,
                LookupAttempts = 1,
                WasFound = false
            };
            _ = await context.UserAnidbFileNotFoundStorage.AddAsync(currentInfo).ConfigureAwait(false);
        }
        else
        {
            currentInfo.LookupAttempts++;
            currentInfo.LastLookupAttempt = DateTime.Now;
        }

        _ = await context.SaveChangesAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Only changes an existing record, and the successful lookup counts as an attempt too: after
    /// two failures this leaves LookupAttempts 3 and WasFound true. With no record nothing is
    /// written.
    /// </summary>
    public async Task AnidbFileNotFoundMarkAsSuccessAsync(string fingerprint, long size)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var currentInfo = await context.UserAnidbFileNotFoundStorage.FirstOrDefaultAsync(x =>
            x.Fingerprint == fingerprint && x.Size == size).ConfigureAwait(false);

        if (currentInfo == null)
            return;

        currentInfo.LookupAttempts++;
        currentInfo.LastLookupAttempt = DateTime.Now;
        currentInfo.WasFound = true;
        _ = await context.SaveChangesAsync().ConfigureAwait(false);
    }

    public async Task<AnidbEpisode?> GetEpisodeByIdAsync(int episodeId)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var dbData = await context.AnidbEpisodeStorage.AsNoTracking().FirstOrDefaultAsync(x => x.Id == episodeId)
            .ConfigureAwait(false);

        return dbData?.GetReadmodel();
    }

    /// <summary>
    /// An empty episodeNumbers list matches no rows, so the result is an empty list.
    /// </summary>
    public async Task<List<int>> GetEpisodeIdsForAnimeAsync(int anidbId, string episodeType,
        List<int> episodeNumbers)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        return await context.AnidbEpisodeStorage.AsNoTracking().Where(x =>
            x.AnidbAnimeId == anidbId && x.EpisodeType == episodeType &&
            episodeNumbers.Contains(x.EpisodeNumber)).Select(x => x.Id).ToListAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// The linked AniDB anime row is loaded with the file before the read model is built; returns
    /// null when no file matches both hash and size.
    /// </summary>
    public async Task<DomainKnownFileModel?> GetKnownFileByHashAsync(string ed2K, long size)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var dbData = await GetMainTableQueryable(GetMainStorageTable(context)).Include(x => x.AnidbAnimeStorage)
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Ed2K == ed2K && x.Size == size).ConfigureAwait(false);

        return dbData?.GetReadmodel();
    }

    /// <summary>
    /// Unlike GetKnownFileByHashAsync, no related anime row is loaded, since only the media info
    /// read model is returned.
    /// </summary>
    public async Task<MediaItem?> GetMediaInfoAsync(string ed2K, long size)
    {
        await using var context = HyperContextFactory.CreateHyperContext();
        var dbData = await GetMainTableQueryable(GetMainStorageTable(context)).AsNoTracking().FirstOrDefaultAsync(x =>
            x.Ed2K == ed2K && x.Size == size).ConfigureAwait(false);

        return dbData?.GetMediaInfoReadmodel();
    }

    protected override Task AddOrUpdateAdditionalDataAsync(HyperContext context, DomainKnownFileModel model,
        UserKnownFileStorageModel storageEntity) =>
        Task.CompletedTask;

    private static async Task<bool> CheckIfAnidbEntryExistsAsync(HyperContext context, int anidbId)
    {
        var animeEntry = await context.AnidbAnimeStorage.AsNoTracking().FirstOrDefaultAsync(x => x.Id == anidbId)
            .ConfigureAwait(false);

        return animeEntry != null;
    }

    protected override UserKnownFileStorageModel CreateNewEntity(DomainKnownFileModel model) => new(model);

    /// <summary>
    /// FindAsync looks up by primary key and returns an entity this context already tracks before
    /// querying the database; the result is null when no row has model.Id.
    /// </summary>
    protected override async Task<UserKnownFileStorageModel?> FindByIdAsync(HyperContext context,
        DomainKnownFileModel model) =>
        await GetMainStorageTable(context).FindAsync(model.Id).ConfigureAwait(false);

    protected override DbSet<UserKnownFileStorageModel> GetMainStorageTable(HyperContext context) =>
        context.UserKnownFileStorage;

    protected override IQueryable<UserKnownFileStorageModel> GetMainTableQueryable(
        DbSet<UserKnownFileStorageModel> dbSet) => dbSet.AsQueryable();

    protected override IQueryable<UserKnownFileStorageModel>
        GetMainTableUpdateQueryable(HyperContext context) => context.UserKnownFileStorage.AsQueryable();

    protected override Task PopulatePlaceholders(HyperContext context, DomainKnownFileModel model,
        UserKnownFileStorageModel databaseEntity) => Task.CompletedTask;
}
