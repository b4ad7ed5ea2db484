/*
 * Central access point that hands out repository instances. The anime, character and seiyuu
 * repositories are picked by a DataProviders argument, so callers name the provider whose data
 * they want; the other retrieve methods take no argument. RetrieveRepository is a generic form
 * picked by a repository type and its entity type.
 */
using NorveRix.Models.Anime;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;
using NorveRix.Models.Seiyuu;
using NorveRix.Models.SettingPersistence;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces.AnimeMapping;
using NorveRix.Repository.Interfaces.Files;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Roots;
using NorveRix.Repository.Interfaces.Settings;
using NorveRix.Repository.Interfaces.WatchHistory;

namespace NorveRix.Repository.Interfaces;

public interface IRepositoryManager
{
    IAnimeMappingRepository RetrieveAnimeMappingRepository();
    IAnimeRepository<DomainAnime> RetrieveAnimeRepository(DataProviders provider);
    IBlacklistRepository RetrieveBlacklistRepository();
    ICharacterRepository<DomainCharacter> RetrieveCharacterRepository(DataProviders provider);
    IFileRepository RetrieveFileRepository();
    IKnownFileRepository RetrieveKnownFileRepository();
    IUserLastPositionRepository RetrieveLastPositionRepository();
    IQueueRepository RetrieveQueueRepository();
    /// <summary>
    /// T must implement IRepository of TX, and TX must be an IDatabaseEntity class, matching the
    /// constraints of the repository interfaces. Neither type appears among the parameters, so
    /// callers must give both explicitly.
    /// </summary>
    T RetrieveRepository<T, TX>() where T : IRepository<TX> where TX : class, IDatabaseEntity;
    IRootRepository RetrieveRootRepository();
    ISeiyuuRepository<DomainSeiyuu> RetrieveSeiyuuRepository(DataProviders provider);
    IUserDataRepository RetrieveUserDataRepository();
    IWatchEntryRepository RetrieveWatchEntryRepository();
    IWatchHistoryRepository RetrieveWatchHistoryRepository();
    IWatchSessionRepository RetrieveWatchSessionRepository();
    IWatchTargetRepository RetrieveWatchTargetRepository();
}
