/*
 * Stores and looks up user file records in the UserFileStorage table through Entity Framework
 * Core, on top of a batch repository base that the overrides at the end configure. Each public
 * method creates its own HyperContext from the factory and disposes it in a finally block, so no
 * context or tracked entity is shared between calls. Most reads are no-tracking queries that load
 * the linked known file and its AniDB anime record, then turn each storage entity into a
 * DomainUserFileModel read model. GetFileDetailsForAnimeAsync builds on
 * GetEpisodeHelpersForAnimeAsync, whose grouping by root id it wraps into FilesPerRoot objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Database.Anidb;
using NorveRix.Database.Context;
using NorveRix.Database.User.Files;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces.Files;
using NorveRix.Repository.RepositoryBase;
using NorveRix.Settings.Interfaces.Performance;
using Microsoft.EntityFrameworkCore;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Repository.Files;

/// <summary>
/// Registered as one shared instance for IFileRepository; per-call state lives only in the contexts
/// each method creates locally.
/// </summary>
[AutomaticContainerRegistration(typeof(IFileRepository), ServiceReuse.Singleton)]
public class FileRepository : RepositoryBatchWithoutPlaceholderBase<UserFileStorageModel, DomainUserFileModel>,
    IFileRepository
{
    /// <summary>
    /// The logger is scoped to this class, and the base is told this repository serves the user
    /// data provider and the file data type.
    /// </summary>
    public FileRepository(Database.Interfaces.IHyperContextFactory hyperContextFactory, ILogger logger,
        IPerformanceManager performanceManager)
        : base(hyperContextFactory, performanceManager, logger.ForContext<FileRepository>(), DataProviders.User, DataTypes.File)
    { }

    public override async Task<bool> DeleteAsync(int id)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Queried with tracking, because Remove needs the entity attached to this same
            // context.
            var file = await GetMainStorageTable(context).FirstOrDefaultAsync(x => x.Id == id).ConfigureAwait(false);
            // A missing id is reported as false rather than as an exception.
            if (file == null) return false;

            context.UserFileStorage.Remove(file);
            await context.SaveChangesAsync().ConfigureAwait(false);

            return true;
        }
        finally
        {
            // Runs even when the query or save throws, so the context is released before the
            // exception propagates.
            await context.DisposeAsync();
        }
    }

    public async Task<(int? anidbId, int? fileId)> GetAnidbIdByFilePathAsync(string folder, string filename)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Only the anime id and row id are projected, so no full entities are loaded; when no
            // row has this exact folder and filename pair, both returned values are null.
            var result = await context.UserFileStorage
                .AsNoTracking()
                .Where(x => x.Folder == folder && x.Filename == filename)
                .Select(x => new
                {
                    x.KnownFile.AnidbAnimeId,
                    x.Id
                })
                .FirstOrDefaultAsync()
                .ConfigureAwait(false);

            return (result?.AnidbAnimeId, result?.Id);
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<IEnumerable<IGrouping<int, EpisodeHelper>>> GetEpisodeHelpersForAnimeAsync(int anidbId, int? expectedEpisodes, string episodeType, List<int> episodes, bool ignoreEpisodes)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            var query = GetMainTableQueryable(GetMainStorageTable(context)).AsNoTracking();
            // With ignoreEpisodes set, the episode list is not applied and every episode of the
            // given type for the anime is returned.
            if (ignoreEpisodes)
            {
                query = query.Where(x => x.KnownFile.AnidbAnimeId == anidbId &&
                                         x.KnownFile.EpisodeType == episodeType);
            }
            else
            {
               // The episodes list is turned into an IN filter on the episode number, so it must
               // be non-null on this path.
               query = query.Where(x => x.KnownFile.AnidbAnimeId == anidbId &&
                                         x.KnownFile.EpisodeType == episodeType &&
                                         episodes.Contains(x.KnownFile.EpisodeNumber));
            }

            // Distinct collapses duplicate root, episode and source triples, so two files for
            // episode 3 from the same source under root 1 count once.
            var result = await query.Select(x => new
            {
                x.RootId,
                EpisodeNumber = x.KnownFile.EpisodeNumber,
                FileSource = x.KnownFile.FileSource
            })
            .Distinct()
            .ToListAsync()
            .ConfigureAwait(false);

            // Grouping happens in memory after the list is fetched: rows (root 1, ep 3), (root 1,
            // ep 4) and (root 2, ep 3) give a group for root 1 with two helpers and one for root 2
            // with one.
            return result.GroupBy(x => x.RootId, x => new EpisodeHelper(x.EpisodeNumber, x.FileSource, episodeType));
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<DomainUserFileModel> GetFileByPathAsync(string folder, string filename)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Returns null when no row matches; the known file and anime record are loaded eagerly
            // with the entity.
            var storage = await GetMainStorageTable(context)
                .Include(x => x.KnownFile).ThenInclude(x => x.AnidbAnimeStorage)
                .AsNoTracking()
                .Where(x => x.Folder == folder && x.Filename == filename)
                .FirstOrDefaultAsync()
                .ConfigureAwait(false);

            return storage?.GetReadmodel();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<FilesPerRoot>> GetFileDetailsForAnimeAsync(int anidbId, int? expectedEpisodes, string episodeType, List<int> episodes, bool ignoreEpisodes)
    {
        // Opens no context of its own; each root group becomes a FilesPerRoot holding the root id,
        // its episode helpers and the expected episode count.
        var files = await GetEpisodeHelpersForAnimeAsync(anidbId, expectedEpisodes, episodeType, episodes, ignoreEpisodes)
            .ConfigureAwait(false);
        return files.Select(group => new FilesPerRoot(group.Key, group.ToList(), expectedEpisodes)).ToList();
    }

    public async Task<List<DomainUserFileModel>> GetFilesByEd2KAndSizeAsync(string ed2K, long fileSize)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Both the ed2k hash and the size must match; an empty list is returned when none do.
            var result = await GetMainTableQueryable(GetMainStorageTable(context))
                .AsNoTracking()
                .Where(x => x.Ed2K == ed2K && x.Size == fileSize)
                .ToListAsync()
                .ConfigureAwait(false);

            return result.Select(x => x.GetReadmodel()).ToList();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<DomainUserFileModel>> GetFilesByFingerprintAndSizeAsync(string fingerprint, long fileSize)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Same shape as the ed2k lookup, matching on fingerprint and size together.
            var result = await GetMainTableQueryable(GetMainStorageTable(context))
                .AsNoTracking()
                .Where(x => x.Fingerprint == fingerprint && x.Size == fileSize)
                .ToListAsync()
                .ConfigureAwait(false);

            return result.Select(x => x.GetReadmodel()).ToList();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<DomainUserFileModel>> GetFilesByFingerprintAsync(List<string> fingerprints)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            var result = await GetMainTableQueryable(GetMainStorageTable(context))
                .AsNoTracking()
                .Where(x => fingerprints.Contains(x.Fingerprint))
                .ToListAsync()
                .ConfigureAwait(false);

            return result.Select(x => x.GetReadmodel()).ToList();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<DomainUserFileModel>> GetFilesByRootIdAsync(int rootId)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Uses the bare table without the known file and anime includes, so those records are
            // not loaded for these read models.
            var table = GetMainStorageTable(context).AsNoTracking();
            var files = await table
                .Where(x => x.RootId == rootId)
                .ToListAsync()
                .ConfigureAwait(false);

            return files.Select(file => file.GetReadmodel()).ToList();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<DomainUserFileModel>> GetFilesForAnimeAsync(Dictionary<(int anidbAnimeId, string episodeType, bool isSpecial), List<int>> episodes)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            var result = new List<DomainUserFileModel>();

            // One query runs per dictionary entry, all on the same context, and results are
            // concatenated, so a file matched by two entries appears twice.
            foreach (var entry in episodes)
            {
                var query = GetMainTableQueryable(GetMainStorageTable(context));

                // Entries flagged as special ignore their episode list and take every episode of
                // that type for the anime.
                if (entry.Key.isSpecial)
                {
                    query = query.Where(x => x.KnownFile.AnidbAnimeId == entry.Key.anidbAnimeId &&
                                             x.KnownFile.EpisodeType == entry.Key.episodeType);
                }
                else
                {
                    query = query.Where(x => x.KnownFile.AnidbAnimeId == entry.Key.anidbAnimeId &&
                                             x.KnownFile.EpisodeType == entry.Key.episodeType &&
                                             entry.Value.Contains(x.KnownFile.EpisodeNumber));
                }

                var resultNew = await query
                    .Select(x => x.GetReadmodel())
                    .ToListAsync()
                    .ConfigureAwait(false);

                result.AddRange(resultNew);
            }

            return result;
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<string>> GetFilesInAFolderAsync(string folderPath)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // A LIKE pattern of folderPath followed by % matches any folder starting with that
            // text, so subfolders are included and "C:\Anime" also matches "C:\Anime2"; any % or _
            // in folderPath acts as a wildcard too.
            var result = await GetMainStorageTable(context)
                .AsNoTracking()
                .Where(x => EF.Functions.Like(x.Folder, string.Format("{0}%", folderPath)))
                .Select(x => new
                {
                    x.Folder,
                    x.Filename,
                })
                .ToListAsync()
                .ConfigureAwait(false);

            // Folder and filename are joined with the platform path separator to give full paths.
            return result.Select(x => Path.Combine(x.Folder, x.Filename)).ToList();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<List<string>> GetFoldersForAnimeAsync(int anidbId)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // Distinct gives each folder once even when it holds many files of the anime.
            return await GetMainTableQueryable(GetMainStorageTable(context))
                .AsNoTracking()
                .Where(x => x.KnownFile.AnidbAnimeId == anidbId)
                .Select(x => x.Folder)
                .Distinct()
                .ToListAsync()
                .ConfigureAwait(false);
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    public async Task<DomainUserFileModel> GetIncompleteFileAsync(string fingerprint, long fileSize)
    {
        var context = HyperContextFactory.CreateHyperContext();
        try
        {
            // A file counts as incomplete while its ImportCompleted value is null; the first
            // match, or null, is returned.
            var model = await GetMainStorageTable(context)
                .FirstOrDefaultAsync(x => x.Fingerprint == fingerprint && x.Size == fileSize && x.ImportCompleted == null)
                .ConfigureAwait(false);

            return model?.GetReadmodel();
        }
        finally
        {
            await context.DisposeAsync();
        }
    }

    /// <summary>
    /// Used by the base class to build a new storage entity from a domain model.
    /// </summary>
    protected override UserFileStorageModel CreateNewEntity(DomainUserFileModel model)
    {
        return new UserFileStorageModel(model);
    }

    protected override DbSet<UserFileStorageModel> GetMainStorageTable(HyperContext context)
    {
        return context.UserFileStorage;
    }
    
    protected override IQueryable<UserFileStorageModel> GetMainTableQueryable(DbSet<UserFileStorageModel> dbSet)
    {
        // Queries built from this include the known file and its anime record, which the read
        // models built from them draw on.
        return dbSet.AsQueryable()
            .Include(x => x.KnownFile)
            .ThenInclude(x => x.AnidbAnimeStorage);
    }

    protected override IQueryable<UserFileStorageModel> GetMainTableUpdateQueryable(HyperContext context)
    {
        // The update path gets the plain table with no includes.
        return context.UserFileStorage.AsQueryable();
    }
}
