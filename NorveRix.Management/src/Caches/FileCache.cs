/*
 * Keeps an in-memory FileCollection per provider anime id, keyed by that id as an
 * invariant-culture string, and also passes many file, known-file and AniDB episode queries
 * straight to the repositories. Collections are loaded by the repository overrides at the end:
 * anime mappings are turned into AniDB episode queries, and the files found get their roots,
 * blacklist flags and provider episode numbers. Write methods save to the database first and then
 * patch the cached collection, but only when it is already loaded, each time pairing
 * RetrieveEntryItemAsync with EntryNoLongerUsed. Blacklist events reach cached files through a
 * dictionary from collection id to fingerprints, which is cleared when the cache evicts an entry.
 * InjectMethods must supply the root lookup before files are loaded, or their Root stays null.
 */
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Anidb;
using NorveRix.Models.Blacklist;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Files;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Interfaces;
using NorveRix.Models.MediaInfo;
using NorveRix.Models.Roots;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Files;
using NorveRix.Settings.Interfaces.Performance;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using System.Globalization;
using System.Runtime.Caching;
using VaraniumSharp.Attributes;
using VaraniumSharp.Caching;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Caches;

/// <summary>
/// Registered as a singleton, so the fingerprint dictionary and placeholder keys below are shared
/// by every caller of the cache.
/// </summary>
[AutomaticContainerRegistration(typeof(IFileCache), ServiceReuse.Singleton)]
public sealed class FileCache : ReferenceCountingCacheBase<FileCollection>, IFileCache, ICacheInformation
{
    private readonly IAnimeMappingCache _animeMappingCache;
    private readonly IBlacklistManager _blacklistManager;
    private readonly ILogger _logger;
    private readonly IProviderManager _providerManager;
    private readonly IRepositoryManager _repositoryManager;
    /// <summary>
    /// Null until InjectMethods is called; every root lookup in this class uses ?.Invoke, so files
    /// loaded before that get a null Root.
    /// </summary>
    private Func<int, DomainStorageRoot?>? _getRootByIdFunc;
    /// <summary>
    /// Maps a collection id to the fingerprints of the files loaded into it. Lists only grow by
    /// appending, so the same fingerprint can appear more than once.
    /// </summary>
    private readonly Dictionary<int, List<string>> _fingerprintCollection = new();
    /// <summary>
    /// Keys whose next single-entry load returns an empty placeholder collection instead of
    /// querying the database; each key is consumed by that one load.
    /// </summary>
    private readonly List<string> _placeholderRequestKeys = new();

    /// <summary>
    /// The eviction duration comes from the performance settings and is handed to the base cache.
    /// </summary>
    public FileCache(IRepositoryManager repositoryManager, ILogger logger,
        IPerformanceManager performanceManager,
        IAnimeMappingCache animeMappingCache, IProviderManager providerManager, IBlacklistManager blacklistManager)
        : base(performanceManager.CacheEvictionDuration)
    {
        _repositoryManager = repositoryManager;
        _logger = logger;
        _animeMappingCache = animeMappingCache;
        _providerManager = providerManager;
        _blacklistManager = blacklistManager;
        // Subscribing here lets cached files follow blacklist changes without the collection being
        // reloaded from the database.
        _blacklistManager.ModelsAddedOrUpdated += BlacklistManagerOnModelsAddedOrUpdated;
        _blacklistManager.EntriesRemoved += BlacklistManagerOnEntriesRemoved;
    }

    /// <summary>
    /// Cache keys are numeric provider ids, so a key that does not parse is ignored. Dropping the
    /// fingerprint list stops blacklist events from looking for an evicted collection.
    /// </summary>
    protected override void CacheItemRemoved(CacheEntryRemovedArguments removedEntryDetails)
    {
        if (int.TryParse(removedEntryDetails.CacheItem.Key, out var intValue))
        {
            _fingerprintCollection.Remove(intValue);
        }
    }

    /// <summary>
    /// Fails with a message when no known file exists for the payload's ed2k and size, or when a
    /// file is already stored at the target path. Only after the new file is saved does the cached
    /// collection get patched; an empty message means success.
    /// </summary>
    public async Task<(bool, string)> AddFileToCollectionAsync(IFileAddPayload payload,
        AnidbImportFileDetails anidbDetails, TargetDetails targetDetails, int providerId)
    {
        var knownFile = await _repositoryManager.RetrieveKnownFileRepository()
            .GetKnownFileByHashAsync(payload.Ed2K, payload.FileSize).ConfigureAwait(false);
        if (knownFile == null)
        {
            return (false, "KnownFile for payload could not be found in the database");
        }

        var fileRepo = _repositoryManager.RetrieveFileRepository();
        var existingFile = await fileRepo
            .GetFileByPathAsync(targetDetails.TargetFolder, targetDetails.TargetFilename).ConfigureAwait(false);
        if (existingFile != null)
        {
            return (false, "File already exists in the database - Cannot add it again");
        }

        // A null episode number from the payload is stored as 0.
        var episodeInfo = payload.ExtractEpisodeNumber();

        var model = new DomainUserFileModel(payload, anidbDetails, targetDetails, knownFile)
        {
            ProviderEpisodeNumber = episodeInfo ?? 0
        };
        var addResult = await fileRepo.AddOrUpdateAsync(model).ConfigureAwait(false);
        if (!addResult)
        {
            return (false, "An error occured while saving the file to the database");
        }

        // If the collection is not loaded, nothing in memory changes, and a later load reads the
        // new row from the database.
        await AddNewFileToCacheCollectionAsync(providerId, model).ConfigureAwait(false);
        return (true, string.Empty);
    }

    public async Task<bool> AddMyListIdToEpisodeFileAsync(string ed2K, long size, int listId)
    {
        return await _repositoryManager.RetrieveKnownFileRepository()
            .AddMyListIdToEpisodeFileAsync(ed2K, size, listId).ConfigureAwait(false);
    }

    /// <summary>
    /// This method and the two after it go straight to the known-file repository and leave the
    /// cache untouched.
    /// </summary>
    public async Task<(bool exists, int checkCount, DateTime? lastChecked)> AnidbFileNotFoundCheckAttemptsAsync(
        string fingerprint, long size)
    {
        return await _repositoryManager.RetrieveKnownFileRepository()
            .AnidbFileNotFoundCheckAttemptsAsync(fingerprint, size).ConfigureAwait(false);
    }

    public async Task AnidbFileNotFoundIncreaseFailedAttemptsAsync(string fingerprint, long size)
    {
        await _repositoryManager.RetrieveKnownFileRepository()
            .AnidbFileNotFoundIncreaseFailedAttemptsAsync(fingerprint, size).ConfigureAwait(false);
    }

    public async Task AnidbFileNotFoundMarkAsSuccessAsync(string fingerprint, long size)
    {
        await _repositoryManager.RetrieveKnownFileRepository()
            .AnidbFileNotFoundMarkAsSuccessAsync(fingerprint, size).ConfigureAwait(false);
    }

    /// <summary>
    /// fileDetails[2] must hold a numeric episode id; int.Parse throws on other text, and a shorter
    /// array throws before anything is saved. The episode is created or updated and saved first.
    /// Then a known file is created or updated for each of its files, matched by ed2k and size.
    /// </summary>
    public async Task<AnidbEpisode> ConvertAndSaveAnidbEpisodeAsync(int anidbId, string[] fileDetails)
    {
        var repo = _repositoryManager.RetrieveKnownFileRepository();
        var episodeId = int.Parse(fileDetails[2]);
        var fileData = await repo.GetEpisodeByIdAsync(episodeId).ConfigureAwait(false);
        if (fileData == null)
        {
            fileData = new AnidbEpisode(anidbId, fileDetails);
        }
        else
        {
            fileData.UpdateFromAnidbFileData(anidbId, fileDetails);
        }

        await repo.AddOrUpdateAnidbEpisodeAsync(fileData).ConfigureAwait(false);

        foreach (var file in fileData.Files)
        {
            var knownFile = await repo.GetKnownFileByHashAsync(file.Ed2K, file.Size).ConfigureAwait(false);
            if (knownFile == null)
            {
                knownFile = new DomainKnownFileModel(fileData, file);
            }
            else
            {
                knownFile.Update(fileData, file);
            }

            await repo.AddOrUpdateAsync(knownFile).ConfigureAwait(false);
        }

        return fileData;
    }

    public async Task<List<DomainUserFileModel>> GetAllFilesOnRootAsync(DomainStorageRoot root)
    {
        return await _repositoryManager.RetrieveFileRepository()
            .GetFilesByRootIdAsync(root.Id).ConfigureAwait(false);
    }

    public async Task<AnidbEpisode> GetAnidbEpisodeAsync(int episodeId)
    {
        return await _repositoryManager.RetrieveRepository<IAnidbEpisodeRepository, AnidbEpisode>().GetByIdAsync(episodeId)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Resolves a stored path to the provider collection that holds the file, and to the cached
    /// instance of that file, so edits to it show in the cache. Returns (null, null) when the path,
    /// the file, a fitting mapping or the collection cannot be found.
    /// </summary>
    public async Task<(FileCollection?, DomainUserFileModel?)> GetFileByPathAsync(string folder, string filename)
    {
        var repo = _repositoryManager.RetrieveFileRepository();
        var (anidbId, fileId) = await repo.GetAnidbIdByFilePathAsync(folder, filename).ConfigureAwait(false);
        if (!anidbId.HasValue || !fileId.HasValue)
        {
            return (null, null);
        }

        var file = await repo.GetByIdAsync(fileId.Value).ConfigureAwait(false);
        if (file == null)
        {
            return (null, null);
        }

        var mappingEntries =
            await _repositoryManager.RetrieveAnimeMappingRepository().GetShowsThatContainAnidbMappingAsync(
                anidbId.Value).ConfigureAwait(false);
        foreach (var entry in mappingEntries)
        {
            // This expansion must run before EpisodeMappings is searched below.
            entry.ExpandEpisodesIntoEpisodeMappings();
        }

        // The first choice is a mapping with the file's episode type that lists its AniDB episode
        // number explicitly. The fallback is the first mapping with the same type whose
        // AnidbEpisodes text ends in '&'. For example, with AniDB episode 13 and no explicit entry
        // for 13, a Normal mapping with a trailing '&' is used.
        var primaryMapping = mappingEntries.FirstOrDefault(x =>
                                 x.AnidbEpisodeType == file.KnownFile?.EpisodeType &&
                                 x.EpisodeMappings.Exists(z => z.AniDbEpisode == file.KnownFile?.EpisodeNumber)) ??
                             mappingEntries.FirstOrDefault(x =>
                                 x.AnidbEpisodeType == file.KnownFile?.EpisodeType &&
                                 x.AnidbEpisodes.EndsWith('&'));

        if (primaryMapping == null)
        {
            return (null, null);
        }

        var entryCollection = await RetrieveEntryItemAsync(primaryMapping.ProviderId).ConfigureAwait(false);
        if (entryCollection == null)
        {
            return (null, null);
        }

        return (entryCollection, entryCollection.Files.First(x => x.Id == file.Id));
    }

    /// <summary>
    /// Takes the mappings for one provider anime from the mapping cache as they are, without
    /// filtering on PrimaryMapping.
    /// </summary>
    public async Task<List<FilesPerRoot>> GetFileDetailsForAnimeAsync(int providerId, int? expectedEpisodes)
    {
        var repo = _repositoryManager.RetrieveFileRepository();
        var primaryMappings = await _animeMappingCache.GetMappingsForAnimeAsync(providerId).ConfigureAwait(false);

        return await GetFilesForAnimeByMappingAsync(repo, primaryMappings, expectedEpisodes).ConfigureAwait(false);
    }

    /// <summary>
    /// Unlike the single-anime overload, this one keeps only the mappings flagged PrimaryMapping.
    /// Each result key is looked up in providerDetails, so a key that the mapping cache returns but
    /// the caller did not pass would throw KeyNotFoundException.
    /// </summary>
    public async Task<Dictionary<int, List<FilesPerRoot>>> GetFileDetailsForAnimeAsync(
        Dictionary<int, int?> providerDetails)
    {
        var repo = _repositoryManager.RetrieveFileRepository();
        var primaryMappings = (await _animeMappingCache.GetMappingsForMultipleAnimeAsync(providerDetails.Keys.ToList(),
                _providerManager.DisplayProvider)
            .ConfigureAwait(false)).Select(x => new
        {
            x.Key,
            primaryMapping = x.Value.Where(z => z.DomainAnimeMapping.PrimaryMapping)
        }).ToList();

        Dictionary<int, List<FilesPerRoot>> result = new();
        foreach (var mapping in primaryMappings)
        {
            var filesPerRoot = await GetFilesForAnimeByMappingAsync(repo, mapping.primaryMapping.ToList(),
                providerDetails[mapping.Key]).ConfigureAwait(false);
            result.Add(mapping.Key, filesPerRoot);
        }

        return result;
    }

    public async Task<List<DomainUserFileModel>> GetFilesByFingerprintAndSizeAsync(string fingerprint, long fileSize)
    {
        return await _repositoryManager.RetrieveFileRepository()
            .GetFilesByFingerprintAndSizeAsync(fingerprint, fileSize)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Looks up the root once per distinct root id and assigns it to every file on that root.
    /// </summary>
    public async Task<List<DomainUserFileModel>> GetFilesByFingerprintsAsync(List<string> fingerprints)
    {
        var files = await _repositoryManager.RetrieveFileRepository().GetFilesByFingerprintAsync(fingerprints)
            .ConfigureAwait(false);
        var grouping = files.Select(x => x.RootId).Distinct();
        foreach (var rootId in grouping)
        {
            var root = _getRootByIdFunc?.Invoke(rootId);
            foreach (var item in files.Where(x => x.RootId == rootId))
            {
                item.Root = root;
            }
        }

        return files;
    }

    public async Task<List<string>> GetFilesInAFolderAsync(string folderPath)
    {
        return await _repositoryManager.RetrieveFileRepository().GetFilesInAFolderAsync(folderPath).ConfigureAwait(false);
    }

    public async Task<List<string>> GetFoldersForAnidbIdAsync(int anidbId)
    {
        return await _repositoryManager.RetrieveFileRepository().GetFoldersForAnimeAsync(anidbId).ConfigureAwait(false);
    }

    public async Task<DomainUserFileModel?> GetIncompleteFileAsync(string fingerprint, long fileSize)
    {
        return await _repositoryManager.RetrieveFileRepository().GetIncompleteFileAsync(fingerprint, fileSize)
            .ConfigureAwait(false);
    }

    public async Task<DomainKnownFileModel?> GetKnownFileByHashAsync(string ed2K, long size)
    {
        return await _repositoryManager.RetrieveKnownFileRepository().GetKnownFileByHashAsync(ed2K, size)
            .ConfigureAwait(false);
    }

    public async Task<MediaItem?> GetMediaInfoAsync(string ed2K, long fileSize)
    {
        return await _repositoryManager.RetrieveKnownFileRepository().GetMediaInfoAsync(ed2K, fileSize)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// When the collection is not cached yet, the key is recorded so that the load triggered by
    /// RetrieveEntryItemAsync builds an empty placeholder instead of querying files. A collection
    /// that is already cached is returned as is.
    /// </summary>
    public async Task<FileCollection?> GetPlaceholderCollectionAsync(int animeId)
    {
        var stringId = animeId.ToString(CultureInfo.InvariantCulture);
        if (!await EntryCache.ContainsKeyAsync(stringId))
        {
            _placeholderRequestKeys.Add(stringId);
        }

        return await RetrieveEntryItemAsync(animeId).ConfigureAwait(false);
    }

    public async Task<List<DomainUserFileModel>> GetUserFilesByHashAsync(string ed2K, long size)
    {
        return await _repositoryManager.RetrieveFileRepository().GetFilesByEd2KAndSizeAsync(ed2K, size).ConfigureAwait(false);
    }

    public void InjectMethods(Func<int, DomainStorageRoot?> getRootById)
    {
        _getRootByIdFunc = getRootById;
    }

    /// <summary>
    /// Collections that are not placeholders are ignored. The files are read through the repository
    /// override, not the cache, and copied into this same instance, so anyone holding the
    /// placeholder sees them. Provider episode details are then filled in.
    /// </summary>
    public async Task PopulatePlaceholderAsync(FileCollection collection)
    {
        if (!collection.IsPlaceholder)
        {
            return;
        }

        var entry = await RetrieveEntryFromRepositoryAsync(collection.Id.ToString(CultureInfo.InvariantCulture))
            .ConfigureAwait(false);
        if (entry != null)
        {
            collection.PopulateFiles(entry.ExecuteLockedQuery(x => x.ToList()));
            await PopulateProviderDetailsAsync(collection).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Returns whether the row was deleted, the provider id, the known file's episode number (or 0)
    /// and the root id. When nothing is stored at the path, it returns (false, null, 0, 0).
    /// </summary>
    public async Task<(bool, int?, int, int)> RemoveFileFromCollectionAsync(IFileDeletedPayload payload,
        Func<DomainKnownFileModel?, Task<int>> providerIdLookup)
    {
        var repo = _repositoryManager.RetrieveFileRepository();
        var fileToDelete = await repo.GetFileByPathAsync(payload.Folder, payload.Filename).ConfigureAwait(false);
        if (fileToDelete == null)
        {
            return (false, null, 0, 0);
        }

        // The known file is captured before the row is deleted, because the provider lookup and
        // the returned episode number rely on it.
        var kf = fileToDelete.KnownFile;
        var deleted = await repo.DeleteAsync(fileToDelete.Id).ConfigureAwait(false);
        var providerId = await providerIdLookup(kf).ConfigureAwait(false);
        var collectionKey = providerId.ToString(CultureInfo.InvariantCulture);
        // Checking the key first keeps the method from loading a whole collection from the
        // database only to remove one file from it.
        if (await EntryCache.ContainsKeyAsync(collectionKey).ConfigureAwait(false))
        {
            var removed = (await RetrieveEntryItemAsync(providerId).ConfigureAwait(false))?
                .RemoveCollectionFileByPath(payload.SourceFilePath) ?? false;
            if (removed)
            {
                // List.Remove drops one occurrence, matching the single file removed from the
                // collection.
                RemoveFromFingerprintDictionary(providerId, fileToDelete.Fingerprint);
            }

            EntryNoLongerUsed(providerId);
        }

        return (deleted, providerId, kf?.EpisodeNumber ?? 0, fileToDelete.RootId);
    }

    /// <summary>
    /// Every stored file with this fingerprint and size in the folder (compared case-insensitively)
    /// gets the new name in one batch. The provider id comes from the first candidate's known file,
    /// and the copies in a loaded collection are renamed as well.
    /// </summary>
    public async Task<bool> RenameExistingFileAsync(string fingerprint, long fileSize, string folder, string newName,
        Func<DomainKnownFileModel?, Task<int>> providerIdLookup)
    {
        var files = await GetFilesByFingerprintAndSizeAsync(fingerprint, fileSize).ConfigureAwait(false);
        var candidateFiles = files.Where(x => x.Folder.Equals(folder, StringComparison.InvariantCultureIgnoreCase))
            .ToList();
        if (candidateFiles.Count == 0)
        {
            _logger.Warning("Could not find any files to rename with {Fingerprint} and {FileSize}", fingerprint,
                fileSize);
            return false;
        }

        var fileRepo = _repositoryManager.RetrieveFileRepository();
        candidateFiles.ForEach(x => x.Filename = newName);
        var result = await fileRepo.BatchAddOrUpdateAsync(candidateFiles).ConfigureAwait(false);
        if (!result)
        {
            return false;
        }

        var providerId = await providerIdLookup(candidateFiles[0].KnownFile).ConfigureAwait(false);
        var cacheEntryKey = providerId.ToString(CultureInfo.InvariantCulture);
        if (await EntryCache.ContainsKeyAsync(cacheEntryKey).ConfigureAwait(false))
        {
            var entry = await RetrieveEntryItemAsync(providerId).ConfigureAwait(false);
            var cachedFiles = entry.ExecuteLockedQuery(x => x.Where(z =>
                    z.Fingerprint == fingerprint && z.Size == fileSize &&
                    z.Folder.Equals(folder, StringComparison.CurrentCultureIgnoreCase)).ToList());
            cachedFiles.ForEach(x => x.Filename = newName);
            EntryNoLongerUsed(providerId);
        }

        return true;
    }

    public async Task<List<IGrouping<int, (int anidbAnimeId, int EpisodeNumber)>>>
        RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync()
    {
        return await _repositoryManager.RetrieveRepository<IAnidbEpisodeRepository, AnidbEpisode>()
            .RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Persists every file of a collection in one batch; any other entity type throws.
    /// </summary>
    public override async Task<bool> SaveReadmodelAsync(IEntity entry)
    {
        if (entry is not FileCollection fc)
        {
            throw new InvalidOperationException("Provided entry is not a FileCollection entry. Cannot process.");
        }

        var result = await _repositoryManager.RetrieveFileRepository().BatchAddOrUpdateAsync(fc.Files)
            .ConfigureAwait(false);
        return result;
    }

    /// <summary>
    /// Every entry must be a FileCollection. All files go into a single batch, so each collection
    /// id gets the same result. For example, ids 5, 7 and 9 with a failed batch give {5: false, 7:
    /// false, 9: false}. Two collections with the same Id would make ToDictionary throw.
    /// </summary>
    public override async Task<Dictionary<int, bool>> SaveReadmodelsAsync(List<IEntity> entries)
    {
        var fileCollections = entries.Select(x => x as FileCollection);
        var nonNullEntries = fileCollections.Where(x => x != null).Select(x => x!).ToList();
        if (nonNullEntries.Count < entries.Count)
        {
            throw new InvalidOperationException("Some entries are not FileCollection entries and cannot be processed");
        }

        var result =
            await _repositoryManager.RetrieveFileRepository()
                .BatchAddOrUpdateAsync(nonNullEntries.SelectMany(z => z.Files).ToList()).ConfigureAwait(false);

        return nonNullEntries.Select(x => new
        {
            key = x.Id,
            value = result
        }).ToDictionary(z => z.key, z => z.value);
    }

    /// <summary>
    /// Needs a known file for the payload. Success is returned even when no file is found at
    /// sourcePath, in which case nothing is changed.
    /// </summary>
    public async Task<(bool, string)> UpdateCollectionFileAsync(string sourcePath, IFileAddPayload payload,
        AnidbImportFileDetails anidbDetails, TargetDetails targetDetails, int providerId)
    {
        var knownFile = await _repositoryManager.RetrieveKnownFileRepository()
            .GetKnownFileByHashAsync(payload.Ed2K, payload.FileSize).ConfigureAwait(false);
        if (knownFile == null)
        {
            return (false, "KnownFile for payload could not be found in the database");
        }

        var fileRepo = _repositoryManager.RetrieveFileRepository();
        // The cached instance is preferred so that the update also shows in memory. Otherwise the
        // path is split, for example "/media/show/ep01.mkv" into "/media/show" and "ep01.mkv"; a
        // null directory name becomes an empty string.
        var existingFile = await GetFileFromCacheAsync(providerId, sourcePath).ConfigureAwait(false) ?? await fileRepo
            .GetFileByPathAsync(Path.GetDirectoryName(sourcePath) ?? string.Empty, Path.GetFileName(sourcePath))
            .ConfigureAwait(false);
        if (existingFile != null)
        {
            var episodeInfo = payload.ExtractEpisodeNumber();
            existingFile.UpdateFromPayload(payload, anidbDetails, targetDetails, knownFile);
            existingFile.ProviderEpisodeNumber = episodeInfo ?? 0;
            await fileRepo.BatchAddOrUpdateAsync([existingFile]).ConfigureAwait(false);
        }

        return (true, string.Empty);
    }

    /// <summary>
    /// Updates the hashes of the file stored at the target path, then updates matching copies in
    /// the loaded collection, but only when the payload carries provider details to name it.
    /// </summary>
    public async Task<(bool, string)> UpdateCollectionFileHashesAsync(IFileAddPayload payload, TargetDetails targetDetails)
    {
        var fileRepo = _repositoryManager.RetrieveFileRepository();
        var existingFile = await fileRepo
            .GetFileByPathAsync(targetDetails.TargetFolder, targetDetails.TargetFilename).ConfigureAwait(false);
        if (existingFile == null)
        {
            return (false,
                $"File for {targetDetails.GetTargetPath()} could not be found in the database");
        }

        existingFile.UpdateHashes(payload);

        var addResult = await fileRepo.AddOrUpdateAsync(existingFile).ConfigureAwait(false);
        if (!addResult)
        {
            return (false, "An error occured while saving the file to the database");
        }

        if (payload.ProviderDetails != null)
        {
            var providerId = payload.ProviderDetails.AnimeId;
            var collectionKey = providerId.ToString(CultureInfo.InvariantCulture);
            if (await EntryCache.ContainsKeyAsync(collectionKey).ConfigureAwait(false))
            {
                var entry = await RetrieveEntryItemAsync(providerId).ConfigureAwait(false);
                var cachedFiles = entry.ExecuteLockedQuery(x => x.Where(z =>
                    z.Fingerprint == payload.Fingerprint && z.Size == payload.FileSize &&
                    z.Folder.Equals(targetDetails.TargetFolder, StringComparison.CurrentCultureIgnoreCase)).ToList());
                foreach (var file in cachedFiles)
                {
                    file.UpdateHashes(payload);
                }

                EntryNoLongerUsed(providerId);
            }
        }

        return (true, string.Empty);
    }

    public string CacheDescription => "The file cache is a low level cache that NORVERIX uses to manage user files.";
    /// <summary>
    /// Integer division truncates, so 2 hits of 3 requests shows 66%. Zero requests shows 0 instead
    /// of dividing by zero.
    /// </summary>
    public string CacheHitRate => $"{EntryCache.CacheHits} hits of {EntryCache.CacheRequests} requests ({(EntryCache.CacheRequests == 0 ? "0" : (object)(EntryCache.CacheHits * 100 / EntryCache.CacheRequests))}%)";
    public string CacheName => "Files";

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Only an already loaded collection is patched. Root is set before the file is added, and the
    /// reference is released even when the entry comes back null.
    /// </summary>
    private async Task AddNewFileToCacheCollectionAsync(int providerId, DomainUserFileModel file)
    {
        var collectionKey = providerId.ToString(CultureInfo.InvariantCulture);
        if (await EntryCache.ContainsKeyAsync(collectionKey).ConfigureAwait(false))
        {
            var entry = await RetrieveEntryItemAsync(providerId).ConfigureAwait(false);
            if (entry != null)
            {
                file.Root = _getRootByIdFunc?.Invoke(file.RootId);
                entry.AddFile(file);
                AddOrUpdateFingerprintDictionary(providerId, [file]);
            }

            EntryNoLongerUsed(providerId);
        }
    }

    /// <summary>
    /// Creates the list on first use for a key and appends afterwards. For example, key 12 holding
    /// [a, b] plus a file with fingerprint c gives [a, b, c].
    /// </summary>
    private void AddOrUpdateFingerprintDictionary(int key, IReadOnlyCollection<DomainUserFileModel> files)
    {
        if (!_fingerprintCollection.TryAdd(key, files.Select(x => x.Fingerprint).ToList()))
        {
            _fingerprintCollection[key].AddRange(files.Select(x => x.Fingerprint));
        }
    }

    /// <summary>
    /// Event handlers must return void, so these handlers are async void and the code that raises
    /// the event does not wait for the flags to be updated.
    /// </summary>
    private async void BlacklistManagerOnEntriesRemoved(object? sender, List<string> fingerprintArgs)
    {
        await ChangeFileBlacklistStateAsync(fingerprintArgs, false).ConfigureAwait(false);
    }

    private async void BlacklistManagerOnModelsAddedOrUpdated(object? sender,
        List<DomainBlacklistModel> blacklistedArgs)
    {
        await ChangeFileBlacklistStateAsync(blacklistedArgs.Select(x => x.Fingerprint).ToList(), true)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Finds the collection ids whose fingerprint lists share any fingerprint with the list given,
    /// then sets IsBlacklisted on the matching files. Collections that are no longer cached are
    /// skipped rather than reloaded.
    /// </summary>
    private async Task ChangeFileBlacklistStateAsync(List<string> fingerprints, bool isBlacklisted)
    {
        var relatedIds = _fingerprintCollection.Where(x => x.Value.Exists(z => fingerprints.Contains(z))).Select(x => x.Key)
            .ToList();

        foreach (var rid in relatedIds)
        {
            var stringId = rid.ToString(CultureInfo.InvariantCulture);
            if (!await EntryCache.ContainsKeyAsync(stringId).ConfigureAwait(false))
            {
                continue;
            }

            var item = await RetrieveEntryItemAsync(rid).ConfigureAwait(false);
            item?.ExecuteLockedQuery(x => x.Where(z => fingerprints.Contains(z.Fingerprint)).ToList())
                ?.ForEach(x => x.IsBlacklisted = isBlacklisted);
            EntryNoLongerUsed(rid);
        }
    }

    /// <summary>
    /// Returns null when the collection is not loaded or holds no file whose FilePath is exactly
    /// equal (ordinal string comparison). The reference is released before the file is returned,
    /// and the file stays the cached instance.
    /// </summary>
    private async Task<DomainUserFileModel?> GetFileFromCacheAsync(int providerId, string filePath)
    {
        var collectionKey = providerId.ToString(CultureInfo.InvariantCulture);
        if (await EntryCache.ContainsKeyAsync(collectionKey).ConfigureAwait(false))
        {
            var collection = await RetrieveEntryItemAsync(providerId).ConfigureAwait(false);
            var cachedFile = collection?.Files.FirstOrDefault(x => x.FilePath == filePath);
            EntryNoLongerUsed(providerId);
            return cachedFile;
        }

        return null;
    }

    /// <summary>
    /// A null AnidbId becomes 0 and a null AniDB episode type becomes "Normal". The unknown-count
    /// flag is a ProviderEpisodes text ending in '&amp;'. Episode numbers are translated from AniDB
    /// to provider numbering where an explicit mapping exists and otherwise kept, and FileType
    /// defaults to "TV".
    /// </summary>
    private static async Task<List<FilesPerRoot>> GetFilesForAnimeByMappingAsync(IFileRepository repo,
        List<AnimeMappingDisplayModel> primaryMappings, int? expectedEpisodes)
    {
        // With a single mapping, the repository builds the FilesPerRoot objects itself using the
        // caller's expectedEpisodes.
        if (primaryMappings.Count == 1)
        {
            var mappingToUse = primaryMappings[0].DomainAnimeMapping;
            var anidbId = mappingToUse.AnidbId ?? 0;
            var episodeType = mappingToUse.AnidbEpisodeType ?? "Normal";
            var mappedEpisodes = mappingToUse.EpisodeMappings.Select(x => x.AniDbEpisode).ToList();
            var unknownEpCount = mappingToUse.ProviderEpisodes.EndsWith('&');

            var result = await repo.GetFileDetailsForAnimeAsync(anidbId, expectedEpisodes, episodeType,
                    mappedEpisodes, unknownEpCount)
                .ConfigureAwait(false);
            foreach (var entry in result.SelectMany(x => x.FileDetails))
            {
                entry.EpisodeNumber = mappingToUse.EpisodeMappings
                    .Find(x => x.AniDbEpisode == entry.EpisodeNumber)?.ProviderEpisode ?? entry.EpisodeNumber;
                entry.FileType = mappingToUse.ProviderEpisodeType ?? "TV";
            }

            return result;
        }

        // An empty mapping list also lands here and yields an empty result.
        Dictionary<int, List<EpisodeHelper>> filePerRoot = new();
        var totalEpisodes = 0;
        foreach (var mapping in primaryMappings.Select(x => x.DomainAnimeMapping))
        {
            var anidbId = mapping.AnidbId ?? 0;
            var episodeType = mapping.AnidbEpisodeType ?? "Normal";
            var mappedEpisodes = mapping.EpisodeMappings.Select(x => x.AniDbEpisode).ToList();
            var unknownEpCount = mapping.ProviderEpisodes.EndsWith('&');
            // Explicit mappings give the count. For example, mapping A with 12 explicit entries
            // plus mapping B with none and expectedEpisodes 13 gives a total of 25, and a null
            // expectedEpisodes adds 0.
            var expected = mapping.EpisodeMappings.Count > 0 ? mapping.EpisodeMappings.Count : expectedEpisodes;
            totalEpisodes += expected ?? 0;

            var result = await repo.GetEpisodeHelpersForAnimeAsync(anidbId, expected, episodeType, mappedEpisodes,
                    unknownEpCount)
                .ConfigureAwait(false);
            foreach (var group in result)
            {
                foreach (var episodeHelper in group)
                {
                    var providerEpNumber = mapping.EpisodeMappings.Find(x => x.AniDbEpisode == episodeHelper.EpisodeNumber)
                        ?.ProviderEpisode ?? episodeHelper.EpisodeNumber;
                    episodeHelper.FileType = mapping.ProviderEpisodeType ?? "TV";
                    episodeHelper.EpisodeNumber = providerEpNumber;
                }

                // Groups are keyed by root id, so files from different mappings on the same root
                // are merged into one list.
                if (filePerRoot.TryGetValue(group.Key, out var existingGroup))
                {
                    existingGroup.AddRange(group);
                }
                else
                {
                    filePerRoot.Add(group.Key, group.ToList());
                }
            }
        }

        // Builds one FilesPerRoot per root, each carrying the total expected across all mappings.
        return filePerRoot.Select(group =>
                new FilesPerRoot(group.Key, group.Value.ToList(), totalEpisodes))
            .GroupBy(x => x.RootId).SelectMany(x => x)
            .ToList();
    }

    /// <summary>
    /// Performs one root lookup per root id instead of one per file.
    /// </summary>
    private void GetRootsForFiles(IEnumerable<DomainUserFileModel> files)
    {
        var grouping = files.GroupBy(x => x.RootId);
        foreach (var item in grouping)
        {
            var root = _getRootByIdFunc?.Invoke(item.Key);
            foreach (var subItem in item)
            {
                subItem.Root = root;
            }
        }
    }

    /// <summary>
    /// Chooses a mapping with the same rule as GetFileByPathAsync. The provider episode number
    /// comes from an explicit mapping, then from the known file's AniDB number, then 0. For
    /// example, AniDB episode 3 mapped to provider episode 15 gives 15. Files without a matching
    /// mapping keep their previous values.
    /// </summary>
    private async Task PopulateProviderDetailsAsync(FileCollection collection)
    {
        var mapping = await _animeMappingCache.GetMappingsForAnimeAsync(collection.Id).ConfigureAwait(false);

        foreach (var file in collection.Files)
        {
            var associatedMapping =
                mapping.Find(x => x.DomainAnimeMapping.AnidbEpisodeType == file.KnownFile?.EpisodeType &&
                                  x.DomainAnimeMapping.EpisodeMappings.Exists(z =>
                                      z.AniDbEpisode == file.KnownFile?.EpisodeNumber)) ??
                mapping.Find(x => x.DomainAnimeMapping.AnidbEpisodeType == file.KnownFile?.EpisodeType &&
                                  x.DomainAnimeMapping.AnidbEpisodes.EndsWith('&'));
            if (associatedMapping != null)
            {
                file.ProviderEpisodeType = associatedMapping.DomainAnimeMapping.ProviderEpisodeType ?? "TV";
                file.ProviderEpisodeNumber =
                    associatedMapping.DomainAnimeMapping.EpisodeMappings.Find(x =>
                        x.AniDbEpisode == file.KnownFile?.EpisodeNumber)?.ProviderEpisode ??
                    file.KnownFile?.EpisodeNumber ?? 0;
            }
        }
    }

    /// <summary>
    /// An unknown key is ignored.
    /// </summary>
    private void RemoveFromFingerprintDictionary(int key, string fingerprint)
    {
        if (_fingerprintCollection.TryGetValue(key, out var list))
        {
            list.Remove(fingerprint);
        }
    }

    /// <summary>
    /// Keys must be numeric strings, or int.Parse throws. Keys that the mapping cache returns
    /// nothing for are absent from the result, and placeholder keys are not checked on this batch
    /// path.
    /// </summary>
    protected override async Task<Dictionary<string, FileCollection>?> RetrieveEntriesFromRepositoryAsync(
        List<string> keys)
    {
        var intKeys = keys.Select(int.Parse).ToList();
        _logger.Verbose("Retrieving entries from the database for {KeyCount} keys.", intKeys.Count);
        var repo = _repositoryManager.RetrieveFileRepository();

        var primaryMappings = await _animeMappingCache.GetMappingsForMultipleAnimeAsync(intKeys,
                _providerManager.DisplayProvider)
            .ConfigureAwait(false);

        Dictionary<string, FileCollection> result = new();
        foreach (var entry in primaryMappings)
        {
            // Mappings that share an AniDB id, episode type and unknown-count flag are merged into
            // one query. For example, anime 100 Normal with episodes 1 to 6 and 7 to 12 becomes
            // one key (100, "Normal", false) with episodes 1 to 12.
            var episodeData = entry.Value.Select(z => new
                {
                    AnimeId = z.DomainAnimeMapping.AnidbId ?? 0,
                    UnknownEpCount = z.DomainAnimeMapping.ProviderEpisodes.EndsWith('&'),
                    episodeType = z.DomainAnimeMapping.AnidbEpisodeType ?? "Normal",
                    episodes = z.DomainAnimeMapping.EpisodeMappings.Select(episodeMapping => episodeMapping.AniDbEpisode)
                }).GroupBy(q => new
                {
                    q.AnimeId,
                    q.episodeType,
                    q.UnknownEpCount
                })
                .ToDictionary(p => (p.Key.AnimeId, p.Key.episodeType, p.Key.UnknownEpCount),
                    r => r.SelectMany(d => d.episodes).ToList());

            var files = await repo.GetFilesForAnimeAsync(episodeData).ConfigureAwait(false);
            // Roots, blacklist flags and fingerprints are set before the collection is built, so
            // the cached collection is complete as soon as it is returned.
            GetRootsForFiles(files);
            await CheckFilesForBlacklistingAsync(files).ConfigureAwait(false);
            AddOrUpdateFingerprintDictionary(entry.Key, files);

            var collection = new FileCollection(entry.Key, files);
            await PopulateProviderDetailsAsync(collection).ConfigureAwait(false);
            result.Add(entry.Key.ToString(), collection);
        }

        return result;
    }

    /// <summary>
    /// Asks the blacklist manager once for all fingerprints. This can only set flags to true;
    /// clearing them happens through the EntriesRemoved event.
    /// </summary>
    private async Task CheckFilesForBlacklistingAsync(IReadOnlyCollection<DomainUserFileModel> files)
    {
        var result = await _blacklistManager.CheckIfFingerprintsAreBlacklistedAsync(
                files.Select(x => x.Fingerprint).ToList())
            .ConfigureAwait(false);
        files.Where(x => result.Contains(x.Fingerprint)).ToList().ForEach(x => x.IsBlacklisted = true);
    }

    /// <summary>
    /// The placeholder check comes first, and the key is removed at once, so only the next load of
    /// that id returns an empty collection. Later loads query the database.
    /// </summary>
    protected override async Task<FileCollection?> RetrieveEntryFromRepositoryAsync(string key)
    {
        var intKey = int.Parse(key);
        if (_placeholderRequestKeys.Contains(key))
        {
            _logger.Verbose("Returning placeholder for {EntryId}", intKey);
            _placeholderRequestKeys.Remove(key);
            return new FileCollection(intKey);
        }

        _logger.Verbose("Retrieving entry from database for {EntryId}", intKey);
        var repo = _repositoryManager.RetrieveFileRepository();
        // Uses the same grouping as the batch load, but takes the mappings from
        // GetMappingsForAnimeAsync without naming a display provider.
        var mapping = (await _animeMappingCache.GetMappingsForAnimeAsync(intKey).ConfigureAwait(false)).Select(x =>
            new
            {
                AnimeId = x.DomainAnimeMapping.AnidbId ?? 0,
                UnknownEpCount = x.DomainAnimeMapping.ProviderEpisodes.EndsWith('&'),
                episodeType = x.DomainAnimeMapping.AnidbEpisodeType ?? "Normal",
                episodes = x.DomainAnimeMapping.EpisodeMappings.Select(z => z.AniDbEpisode)
            }).GroupBy(x => new
        {
            x.AnimeId,
            x.episodeType,
            x.UnknownEpCount
        }).ToDictionary(p => (p.Key.AnimeId, p.Key.episodeType, p.Key.UnknownEpCount),
            r => r.SelectMany(d => d.episodes).ToList());

        var files = await repo.GetFilesForAnimeAsync(mapping).ConfigureAwait(false);
        GetRootsForFiles(files);
        await CheckFilesForBlacklistingAsync(files).ConfigureAwait(false);
        // Appends to any fingerprint list still held for this id, so a reload can add duplicate
        // fingerprints.
        AddOrUpdateFingerprintDictionary(intKey, files);
        var collection = new FileCollection(intKey, files);
        // The provider episode of a file is not stored; it comes from the anime's mappings.
        await PopulateProviderDetailsAsync(collection).ConfigureAwait(false);
        return collection;
    }
}
