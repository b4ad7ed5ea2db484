using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.Storage;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Unified;

namespace NorveRix.Management.Interfaces.Managers;

/// <summary>
/// Manages asynchronous storage of items with ticket-based tracking and priority-based processing.
/// </summary>
public interface IStorageManager : ITicketManagerBase<StorageTicket>
{
    /// <summary>
    /// Gets or sets a value indicating whether failed tickets should be removed from the collection after processing.
    /// </summary>
    bool TrimFailedTickets { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether processed tickets should be removed from the collection.
    /// </summary>
    bool TrimTickets { get; set; }

    /// <summary>
    /// Queues a batch of Anidb titles for storage operation.
    /// </summary>
    /// <param name="batchToStore">List of anime titles to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreAnidbTitleBatchAsync(List<AnidbAnimeTitles> batchToStore);

    /// <summary>
    /// Queues a single Anidb title for storage operation.
    /// </summary>
    /// <param name="titlesToStore">Anime title to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreAnidbTitlesAsync(AnidbAnimeTitles titlesToStore);

    /// <summary>
    /// Queues a single unified anime for storage operation.
    /// </summary>
    /// <param name="animeToStore">Unified anime to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedAnimeAsync(UnifiedAnimeData animeToStore);

    /// <summary>
    /// Queues a batch of conflicting unified anime for storage operation.
    /// </summary>
    /// <param name="batchToStore">List of conflicting anime to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedAnimeBatchAsync(List<UnifiedAnimeData> batchToStore);

    /// <summary>
    /// Queues a batch of unified anime mappings for storage operation.
    /// </summary>
    /// <param name="batchToStore">List of mappings to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedAnimeMappingBatchAsync(
        List<UnifiedAnimeMapping> batchToStore);

    /// <summary>
    /// Queues a single unified character for storage operation.
    /// </summary>
    /// <param name="characterData">Character to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedCharacterAsync(UnifiedCharacterData characterData);

    /// <summary>
    /// Queues a batch of unified characters for storage operation.
    /// </summary>
    /// <param name="batchToStore">List of characters to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedCharacterBatchAsync(List<UnifiedCharacterData> batchToStore);

    /// <summary>
    /// Queues a batch of unified images for storage operation.
    /// </summary>
    /// <param name="batchToStore">List of images to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedImageBatchAsync(List<UnifiedImage> batchToStore);

    /// <summary>
    /// Queues a single unified seiyuu for storage operation.
    /// </summary>
    /// <param name="seiyuuData">Seiyuu to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedSeiyuuAsync(UnifiedSeiyuuData seiyuuData);

    /// <summary>
    /// Queues a batch of unified seiyuus for storage operation.
    /// </summary>
    /// <param name="batchToStore">List of seiyuus to store.</param>
    /// <returns>Status and ticket.</returns>
    Task<(bool Success, StorageTicket? Ticket)> StoreUnifiedSeiyuuBatchAsync(List<UnifiedSeiyuuData> batchToStore);
}
