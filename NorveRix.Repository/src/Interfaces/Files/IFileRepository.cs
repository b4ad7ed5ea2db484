/*
 * Stores DomainUserFileModel records with batch support. Files can be found by folder and
 * filename, by ED2K hash or fingerprint together with size, by a list of fingerprints, or by root
 * id. Anime-level queries return files grouped per root or EpisodeHelper groups keyed by int, and
 * list folders or file names found under a folder path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Models.Anidb;
using NorveRix.Models.Files;
using NorveRix.Models.User;

namespace NorveRix.Repository.Interfaces.Files;

public interface IFileRepository : IBatchRepository<DomainUserFileModel>
{
    /// <summary>
    /// Pair of nullable ints; either part may be absent, so check each before use.
    /// </summary>
    Task<(int? anidbId, int? fileId)> GetAnidbIdByFilePathAsync(string folder, string filename);
    Task<DomainUserFileModel> GetFileByPathAsync(string folder, string filename);

    /// <summary>
    /// Takes the same five parameters as GetEpisodeHelpersForAnimeAsync and differs only in what it
    /// returns: a FilesPerRoot list instead of EpisodeHelper groupings.
    /// </summary>
    Task<List<FilesPerRoot>> GetFileDetailsForAnimeAsync(int anidbId, int? expectedEpisodes, string episodeType,
        List<int> episodes, bool ignoreEpisodes);


    Task<IEnumerable<IGrouping<int, EpisodeHelper>>> GetEpisodeHelpersForAnimeAsync(int anidbId, int? expectedEpisodes, string episodeType,
        List<int> episodes, bool ignoreEpisodes);

    Task<List<DomainUserFileModel>> GetFilesByEd2KAndSizeAsync(string ed2K, long fileSize);
    Task<List<DomainUserFileModel>> GetFilesByFingerprintAndSizeAsync(string fingerprint, long fileSize);
    Task<List<DomainUserFileModel>> GetFilesByFingerprintAsync(List<string> fingerprints);
    Task<List<DomainUserFileModel>> GetFilesByRootIdAsync(int rootId);

    /// <summary>
    /// Each key is a named tuple of AniDB anime id, episode type and a special flag, and it maps to
    /// a list of ints.
    /// </summary>
    Task<List<DomainUserFileModel>> GetFilesForAnimeAsync(
        Dictionary<(int anidbAnimeId, string episodeType, bool isSpecial), List<int>> episodes);

    Task<List<string>> GetFilesInAFolderAsync(string folderPath);
    Task<List<string>> GetFoldersForAnimeAsync(int anidbId);
    Task<DomainUserFileModel> GetIncompleteFileAsync(string fingerprint, long fileSize);
}
