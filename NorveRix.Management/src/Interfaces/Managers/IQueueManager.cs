/*
 * Contract for managing anime queues. The queues are held in an observable collection for binding,
 * with operations to create, name, rename, save and remove queues and to add, insert or remove
 * anime.
 */
using System.Collections.ObjectModel;
using NorveRix.Models.DisplayModels;

namespace NorveRix.Management.Interfaces.Managers;

public interface IQueueManager
{
    ObservableCollection<QueueDisplayModel> Queues { get; }
    
    Task AddAnimeToQueueAsync(AnimeDisplayModel anime, QueueDisplayModel queue);
    
    Task AddNewQueueAsync();
    
    Task AddNewNamedQueueAsync(string queueName);
    
    Task InitializeAsync();
    
    Task InsertAnimeInQueueAsync(AnimeDisplayModel anime, QueueDisplayModel queue, int index);
    
    /// <summary>
    /// Loads a queue's anime separately from loading the list of queues.
    /// </summary>
    Task LoadQueueAnimeAsync(QueueDisplayModel queue);
    
    Task RemoveAnimeFromQueueAsync(AnimeDisplayModel anime, QueueDisplayModel queue);
    
    Task RemoveQueueAsync(QueueDisplayModel queue);
    
    Task RenameQueueAsync(QueueDisplayModel queue);
    
    Task SaveQueueAsync(QueueDisplayModel queue);
}
