using NorveRix.Models.Anidb;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.MediaInfo;
using NorveRix.Models.Roots;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

/// <summary>
/// Reference-counted cache of the collection files of each anime, keyed by provider anime id, with the lookups of
/// user and known files the import flow and the players use.
/// </summary>
public interface IFileCache : IReferenceCountingCache<FileCollection>
{
    Task<(bool Success, string Message)> AddFileToCollectionAsync(IFileAddPayload payload, AnidbImportFileDetails anidbDetails, TargetDetails targetDetails, int providerId);
    Task<bool> AddMyListIdToEpisodeFileAsync(string ed2K, long size, int listId);
    Task<(bool exists, int checkCount, DateTime? lastChecked)> AnidbFileNotFoundCheckAttemptsAsync(string fingerprint, long size);
    Task AnidbFileNotFoundIncreaseFailedAttemptsAsync(string fingerprint, long size);
    Task AnidbFileNotFoundMarkAsSuccessAsync(string fingerprint, long size);
    /// <summary>
    /// Takes the data line of an AniDB FILE reply, split at '|', into its episode and the episode's known files.
    /// </summary>
    Task<AnidbEpisode> ConvertAndSaveAnidbEpisodeAsync(int anidbId, string[] fileDetails);
    Task<List<DomainUserFileModel>> GetAllFilesOnRootAsync(DomainStorageRoot root);
    Task<AnidbEpisode> GetAnidbEpisodeAsync(int episodeId);
    Task<(FileCollection?, DomainUserFileModel?)> GetFileByPathAsync(string folder, string filename);
    Task<List<FilesPerRoot>> GetFileDetailsForAnimeAsync(int providerId, int? expectedEpisodes);
    Task<Dictionary<int, List<FilesPerRoot>>> GetFileDetailsForAnimeAsync(Dictionary<int, int?> providerDetails);
    Task<List<DomainUserFileModel>> GetFilesByFingerprintAndSizeAsync(string fingerprint, long fileSize);
    Task<List<DomainUserFileModel>> GetFilesByFingerprintsAsync(List<string> fingerprints);
    Task<List<string>> GetFilesInAFolderAsync(string folderPath);
    Task<List<string>> GetFoldersForAnidbIdAsync(int anidbId);
    Task<DomainUserFileModel?> GetIncompleteFileAsync(string fingerprint, long fileSize);
    Task<DomainKnownFileModel?> GetKnownFileByHashAsync(string ed2K, long size);
    Task<MediaItem?> GetMediaInfoAsync(string ed2K, long fileSize);
    Task<FileCollection?> GetPlaceholderCollectionAsync(int animeId);
    Task<List<DomainUserFileModel>> GetUserFilesByHashAsync(string ed2K, long size);
    /// <summary>
    /// The root lookup is passed in after construction; until then file roots resolve to null.
    /// </summary>
    void InjectMethods(Func<int, DomainStorageRoot?> getRootById);
    Task PopulatePlaceholderAsync(FileCollection collection);
    Task<(bool Success, int? ProviderId, int EpisodeNumber, int RootId)> RemoveFileFromCollectionAsync(IFileDeletedPayload payload, Func<DomainKnownFileModel?, Task<int>> providerIdLookup);
    Task<bool> RenameExistingFileAsync(string fingerprint, long fileSize, string folder, string newName, Func<DomainKnownFileModel?, Task<int>> providerIdLookup);
    Task<List<IGrouping<int, (int anidbAnimeId, int EpisodeNumber)>>> RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync();
    Task<(bool, string)> UpdateCollectionFileAsync(string sourcePath, IFileAddPayload payload, AnidbImportFileDetails anidbDetails, TargetDetails targetDetails, int providerId);
    Task<(bool, string)> UpdateCollectionFileHashesAsync(IFileAddPayload payload, TargetDetails targetDetails);
}
