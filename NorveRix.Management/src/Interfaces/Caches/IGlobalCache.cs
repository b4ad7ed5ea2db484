/*
 * Declares a reference-counted cache whose entries are AnimeDisplayModel. It also serves related
 * characters, seiyuu, files, images, mappings, seasons and user data. Most members are async and
 * return lists, ids, display models or tuples. Every Save method takes an IEntity and reports a
 * bool, except SaveUserDataAsync, which takes UserData. Three events publish a bool, one UserData
 * record, or a List of UserData.
 */
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Season;
using NorveRix.Models.User;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Caches;

public interface IGlobalCache : IReferenceCountingCache<AnimeDisplayModel>
{
    event EventHandler<bool>? CanAnimeSearchChanged;
    event EventHandler<List<UserData>>? UserDataBatchUpdated;
    event EventHandler<UserData>? UserDataUpdated;
    bool CanSearch { get; }
    /// <summary>
    /// Returns a tuple that pairs the Success flag with a Message string. UpdateCollectionFileAsync
    /// returns the same shape.
    /// </summary>
    Task<(bool Success, string Message)> AddFileToCollectionAsync(IFileAddPayload payload, AnidbImportFileDetails anidbDetails, TargetDetails targetDetails, int providerId);
    /// <summary>
    /// Synchronous, unlike most members here. It takes only a character id and returns nothing.
    /// SeiyuuNoLongerInUse is its counterpart for seiyuu.
    /// </summary>
    void CharacterNoLongerInUse(int characterId);
    Task<IEnumerable<int>> GetAllAnimeIdsAsync();
    Task<List<AnimeDisplayModel>> GetAnimeEntriesWithoutMappingsAsync();
    Task<CharacterDisplayModel> GetCharacterByIdAsync(int characterId);
    Task<List<CharacterDisplayModel>> GetCharactersForSeiyuuAsync(int seiyuuId);
    Task<List<string>> GetFoldersForAnidbIdAsync(int anidbId);
    Task<List<int>> GetImageIdsUpdatedAfterDateAsync(DateTime lastUpdate, DataProviders provider, DataTypes dataType);
    Task<DateTime> GetLastUpdateForShowAsync(int animeId, DataProviders provider);
    Task<List<int>> GetMappingsThatHaveNotBeenSynchronizedAsync(DataProviders provider);
    Task<List<int>> GetProviderIdsForMappingsUpdatedAfterLastUpdateAsync(DateTime lastUpdate, DataProviders provider);
    Task<ICollection<SeasonDetails>> GetSeasonsAsync();
    Task<SeiyuuDisplayModel> GetSeiyuuByIdAsync(int seiyuuId);
    Task<List<SeiyuuDisplayModel>> GetSeiyuuForAnimeAsync(int animeId);
    Task LoadCharactersForAnimeAsync(AnimeDisplayModel anime);
    Task LoadFilesForAnimeAsync(AnimeDisplayModel anime);
    Task LoadSeiyuuForCharacterAsync(CharacterDisplayModel character);
    Task MarkMappingBatchAsSynchronizedAsync(List<int> entryIds, DataProviders provider);
    Task RebuildUserDataAsync();
    Task RemoveAllMappingsForIdAsync(int providerId, DataProviders provider);
    /// <summary>
    /// The caller passes providerIdLookup, an async function from DomainKnownFileModel to int. The
    /// add and update methods take providerId as a plain int instead.
    /// </summary>
    Task<bool> RemoveFileFromCollectionAsync(IFileDeletedPayload payload, Func<DomainKnownFileModel, Task<int>> providerIdLookup);
    Task<List<AnimeDisplayModel>> RetrieveAnimeByWatchStateAsync(WatchStatus status);
    Task<List<AnimeDisplayModel>> RetrieveAnimeForSeasonAsync(string season);
    Task<List<AnimeDisplayModel>> RetrieveAnimeWithMissingEpisodesAsync();
    Task<List<AnimeDisplayModel>> RetrieveAnimeWithNonExactDuplicateFilesAsync();
    Task<bool> SaveAnidbTitleCollectionAsync(IEntity collectionToSave);
    Task<bool> SaveBatchAsync(IEntity batchWrapper);
    Task<bool> SaveCharacterAsync(IEntity character);
    Task<bool> SaveCharacterBatchAsync(IEntity batchWrapper);
    Task<bool> SaveImageBatchAsync(IEntity batchWrapper);
    /// <summary>
    /// Unlike the other batch saves, this one takes an extra selfSave flag next to the batch
    /// wrapper.
    /// </summary>
    Task<bool> SaveMappingBatchAsync(IEntity batchWrapper, bool selfSave);
    Task<bool> SaveSeiyuuAsync(IEntity seiyuu);
    Task<bool> SaveSeiyuuBatchAsync(IEntity batchWrapper);
    Task<bool> SaveUserDataAsync(UserData userData);
    Task<List<AnimeDisplayModel>> SearchForAnimeByTitleAsync(string searchText);
    void SeiyuuNoLongerInUse(int seiyuuId);
    /// <summary>
    /// Takes sourcePath in front of the same four parameters as AddFileToCollectionAsync.
    /// </summary>
    Task<(bool Success, string Message)> UpdateCollectionFileAsync(string sourcePath,
                                                                    IFileAddPayload payload,
                                                                    AnidbImportFileDetails anidbDetails,
                                                                    TargetDetails targetDetails,
                                                                    int providerId);
}
