using NorveRix.Models.Anime;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;
using NorveRix.Models.Seiyuu;
using NorveRix.Models.User;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.AnimeMapping;
using NorveRix.Repository.Interfaces.AniList;
using NorveRix.Repository.Interfaces.Anidb;
using NorveRix.Repository.Interfaces.Files;
using NorveRix.Repository.Interfaces.Roots;
using NorveRix.Repository.Interfaces.WatchHistory;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.DependencyInjection;

namespace NorveRix.Repository.RepositoryManagement;

/// <summary>
/// Manager class responsible for all repository instances
/// </summary>
[AutomaticContainerRegistration(typeof(IRepositoryManager), ServiceReuse.Singleton)]
public sealed class RepositoryManager : IRepositoryManager
{
    /// <summary>
    /// Every repository is resolved through this wrapper on each call, so this class never holds
    /// repository instances itself; how long a returned repository lives is decided by how that
    /// repository is registered in the container, not by this manager being a singleton.
    /// </summary>
    private readonly IContainerFactoryWrapper _containerFactoryWrapper;

    /// <summary>
    /// Constructor for the Repository management classes
    /// </summary>
    /// <param name="containerFactoryWrapper">Container factory wrapper checks if a type specific repository type is needed</param>
    public RepositoryManager(IContainerFactoryWrapper containerFactoryWrapper)
    {
        // The wrapper is stored without a null check, so a null argument only surfaces later as a
        // NullReferenceException on the first Retrieve call rather than here.
        _containerFactoryWrapper = containerFactoryWrapper;
    }
    
    /// <summary>
    /// Returns a repository instance for the anime mapping type
    /// </summary>
    /// <returns></returns>
    public IAnimeMappingRepository RetrieveAnimeMappingRepository() => RetrieveRepository<IAnimeMappingRepository, DomainAnimeMapping>();

    /// <summary>
    /// Returns a repository instance for the anime type
    /// </summary>
    /// <returns></returns>
    public IAnimeRepository<DomainAnime> RetrieveAnimeRepository(DataProviders provider) => provider switch
    {
        DataProviders.AniList => RetrieveRepository<IAniListAnimeRepository, DomainAnime>(),
        DataProviders.Anidb => RetrieveRepository<IAnidbAnimeRepository, DomainAnime>(),
        _ => throw new InvalidOperationException(ManagementStaticString.InvalidProvider)
    };

    /// <summary>
    /// Returns a repository instance for the blacklist entry type
    /// </summary>
    /// <returns></returns>
    public IBlacklistRepository RetrieveBlacklistRepository() => RetrieveRepository<IBlacklistRepository, DomainBlacklistModel>();

    /// <summary>
    /// Returns a repository instance for the character type
    /// </summary>
    /// <returns></returns>
    public ICharacterRepository<DomainCharacter> RetrieveCharacterRepository(DataProviders provider) => provider switch
    {
        DataProviders.AniList => RetrieveRepository<IAniListCharacterRepository, DomainCharacter>(),
        DataProviders.Anidb => RetrieveRepository<IAnidbCharacterRepository, DomainCharacter>(),
        _ => throw new InvalidOperationException(ManagementStaticString.InvalidProvider)
    };

    /// <summary>
    /// Returns a repository instance for the file entry type
    /// </summary>
    /// <returns></returns>
    public IFileRepository RetrieveFileRepository() => RetrieveRepository<IFileRepository, DomainUserFileModel>();
    
    /// <summary>
    /// Returns a repository instance for the known file type
    /// </summary>
    /// <returns></returns>
    public IKnownFileRepository RetrieveKnownFileRepository() => RetrieveRepository<IKnownFileRepository, DomainKnownFileModel>();

    /// <summary>
    /// Returns a repository instance for the user last played position type
    /// </summary>
    /// <returns></returns>
    public IUserLastPositionRepository RetrieveLastPositionRepository() => RetrieveRepository<IUserLastPositionRepository, DomainFileLastPosition>();

    /// <summary>
    /// Returns a repository instance for the that entries are in the queue type
    /// </summary>
    /// <returns></returns>
    public IQueueRepository RetrieveQueueRepository() => RetrieveRepository<IQueueRepository, DomainQueueModel>();
    
    /// <summary>
    /// Returns a repository instance for the type <typeparamref name="T"/>
    /// </summary>
    /// <returns></returns>
    public T RetrieveRepository<T, TX>() where T : IRepository<TX> where TX : class, IDatabaseEntity => _containerFactoryWrapper.Resolve<T>();

    /// <summary>
    /// Returns a repository instance for the storage root type
    /// </summary>
    /// <returns></returns>
    public IRootRepository RetrieveRootRepository() => RetrieveRepository<IRootRepository, DomainStorageRoot>();
    
    /// <summary>
    /// Returns a repository instance for the seiyuu type
    /// </summary>
    /// <returns></returns>
    public ISeiyuuRepository<DomainSeiyuu> RetrieveSeiyuuRepository(DataProviders provider) => provider switch
    {
        DataProviders.AniList => RetrieveRepository<IAniListSeiyuuRepository, DomainSeiyuu>(),
        DataProviders.Anidb => RetrieveRepository<IAnidbSeiyuuRepository, DomainSeiyuu>(),
        _ => throw new InvalidOperationException(ManagementStaticString.InvalidProvider)
    };

    /// <summary>
    /// Returns a repository instance for the user data type
    /// </summary>
    /// <returns></returns>
    public IUserDataRepository RetrieveUserDataRepository() => _containerFactoryWrapper.Resolve<IUserDataRepository>();
    
    /// <summary>
    /// Returns a repository instance for the watch entry type
    /// </summary>
    /// <returns></returns>
    public IWatchEntryRepository RetrieveWatchEntryRepository() => _containerFactoryWrapper.Resolve<IWatchEntryRepository>();
    
    /// <summary>
    /// Returns a repository instance for the watch history type
    /// </summary>
    /// <returns></returns>
    public IWatchHistoryRepository RetrieveWatchHistoryRepository() => _containerFactoryWrapper.Resolve<IWatchHistoryRepository>();
    
    /// <summary>
    /// Returns a repository instance for the watch session type
    /// </summary>
    /// <returns></returns>
    public IWatchSessionRepository RetrieveWatchSessionRepository() => _containerFactoryWrapper.Resolve<IWatchSessionRepository>();
    
    /// <summary>
    /// Returns a repository instance for the watch target type
    /// </summary>
    /// <returns></returns>
    public IWatchTargetRepository RetrieveWatchTargetRepository() => _containerFactoryWrapper.Resolve<IWatchTargetRepository>();
}
