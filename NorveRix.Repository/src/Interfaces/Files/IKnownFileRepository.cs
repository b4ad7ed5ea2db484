/*
 * Stores DomainKnownFileModel records and looks them up, along with their media info, by ED2K hash
 * and size. It also keeps AniDB episodes and a count of failed AniDB file lookups for each
 * fingerprint and size. That count can be checked, increased, or marked as a success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Anidb;
using NorveRix.Models.Files;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Repository.Interfaces.Files;

public interface IKnownFileRepository : IRepository<DomainKnownFileModel>
{
    Task<bool> AddMyListIdToEpisodeFileAsync(string ed2K, long size, int listId);
    Task AddOrUpdateAnidbEpisodeAsync(AnidbEpisode episode);
    /// <summary>
    /// Returns an unnamed tuple of a bool, an int and an optional DateTime.
    /// </summary>
    Task<(bool, int, DateTime?)> AnidbFileNotFoundCheckAttemptsAsync(string fingerprint, long size);
    Task AnidbFileNotFoundIncreaseFailedAttemptsAsync(string fingerprint, long size);
    Task AnidbFileNotFoundMarkAsSuccessAsync(string fingerprint, long size);
    Task<AnidbEpisode> GetEpisodeByIdAsync(int episodeId);
    Task<List<int>> GetEpisodeIdsForAnimeAsync(int anidbId, string episodeType, List<int> episodeNumbers);
    Task<DomainKnownFileModel> GetKnownFileByHashAsync(string ed2K, long size);
    Task<MediaItem> GetMediaInfoAsync(string ed2K, long size);
}
