/*
 * A persisted user queue row. Its counters live in their own columns, and the whole domain model
 * is also kept as JSON. Id and Json come from StorageBase. Update writes both the counters and the
 * JSON. GetReadmodel deserializes the JSON and then overwrites the counters from the columns, so
 * the columns win.
 */
using NorveRix.Database.ProviderBase;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;

using System.Text.Json;

namespace NorveRix.Database.User.Queue;

public class UserQueueStorageModel : StorageBase, Interfaces.IProviderStorageModel<DomainQueueModel>, Interfaces.IStorageModel<DomainQueueModel>
{
    /// <summary>
    /// Tags the row with the User data provider through the base class.
    /// </summary>
    public UserQueueStorageModel() : base(DataProviders.User)
    {
        Name = string.Empty;
    }

    public UserQueueStorageModel(DomainQueueModel model) : this()
    {
        Update(model);
    }

    public int ItemsInQueue { get; set; }
    public string Name { get; set; }
    public long TotalDurationInSeconds { get; set; }
    public int TotalEpisodes { get; set; }
    public long WatchDurationInSeconds { get; set; }
    public int WatchedEpisodes { get; set; }

    public DomainQueueModel GetReadmodel()
    {
        // Restores fields that only exist in the JSON; the column values assigned below replace
        // whatever the JSON held for the same fields.
        var data = JsonSerializer.Deserialize<DomainQueueModel>(Json, NorveRix.Models.User.DomainQueueModelJsonContext.Default.DomainQueueModel);

        // Deserializing the JSON literal null gives null; a fresh model is used so the column copy
        // below still has a target.
        if (data == null)
        {
            data = new DomainQueueModel();
            data.Id = Id;
        }

        data.Id = Id;
        data.Name = Name;
        data.ItemsInQueue = ItemsInQueue;
        data.TotalDurationInSeconds = TotalDurationInSeconds;
        data.TotalEpisodes = TotalEpisodes;
        data.WatchDurationInSeconds = WatchDurationInSeconds;
        data.WatchedEpisodes = WatchedEpisodes;
        return data;
    }

    public void Update(DomainQueueModel data)
    {
        // An existing queue may only be updated by the same Id. A queue with Id 0 adopts the
        // incoming one.
        if (Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update Queue model with Id {Id} from a domain model with Id {data.Id}");
        }

        Id = data.Id;
        Name = data.Name;
        ItemsInQueue = data.ItemsInQueue;
        TotalDurationInSeconds = data.TotalDurationInSeconds;
        TotalEpisodes = data.TotalEpisodes;
        WatchDurationInSeconds = data.WatchDurationInSeconds;
        WatchedEpisodes = data.WatchedEpisodes;

        // The entire domain model, counters included, is serialized after the columns are set.
        Json = JsonSerializer.Serialize(data, DomainQueueModelJsonContext.Default.DomainQueueModel);
    }
}
