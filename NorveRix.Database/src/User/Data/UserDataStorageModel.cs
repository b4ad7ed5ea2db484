/*
 * Stores a user's progress for one title of a given provider: watch status, episode counts, file
 * state, dates and score as columns, plus the full UserData as Json. Update copies a UserData into
 * both. GetReadmodel restores it from Json, then forces Id, ProviderId and Provider from the
 * columns so those always match the record.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.WatchHistory;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User;

using System.Text.Json;

namespace NorveRix.Database.User.Data;

public class UserDataStorageModel : StorageBase, IProviderStorageModel<UserData>
{
    public UserDataStorageModel(DataProviders provider) : base(provider: provider)
    {
        // Json starts as "{}", so GetReadmodel, which does not check for empty Json, deserializes
        // to a default UserData.
        Json = "{}";
    }

    public UserDataStorageModel(UserData userData) : this(userData.Provider)
    {
        Update(userData);
    }

    public WatchStatus CurrentWatchStatus { get; set; }

    public int EpisodesInCollection { get; set; }

    public int EpisodesWatched { get; set; }

    public FileState FileStatus { get; set; }

    public DateTime FinishedWatching { get; set; }

    /// <summary>
    /// Exposes the protected base Provider publicly under the same name.
    /// </summary>
    public new DataProviders Provider => base.Provider;

    public int ProviderId { get; set; }

    public DateTime StartedWatching { get; set; }

    public double UserScore { get; set; }

    public ICollection<UserWatchSessionStorageModel>? WatchSessions { get; set; }

    public UserData GetReadmodel()
    {
        var readmodel = JsonSerializer.Deserialize(Json, UserDataJsonContext.Default.UserData) ?? new UserData
        {
            Id = Id
        };
        readmodel.Id = Id;
        readmodel.ProviderId = ProviderId;
        readmodel.Provider = Provider;
        return readmodel;
    }

    public void Update(UserData data)
    {
        // The check differs from the other models: a domain Id of 0 is accepted, and this record's
        // Id is then kept.
        if (data.Id != 0 && data.Id != Id)
            throw new InvalidOperationException($"Cannot update UserData model with Id {Id} from a domain model with Id {data.Id}");

        CurrentWatchStatus = data.CurrentWatchStatus;
        EpisodesInCollection = data.EpisodesInCollection;
        EpisodesWatched = data.EpisodesWatched;
        FileStatus = data.FileState;
        // Missing dates become DateTime.MinValue for the start and DateTime.MaxValue for the
        // finish, so these columns are never null.
        StartedWatching = data.StartedWatching ?? DateTime.MinValue;
        FinishedWatching = data.FinishedWatching ?? DateTime.MaxValue;
        UserScore = data.UserScore;
        ProviderId = data.ProviderId;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        Json = JsonSerializer.Serialize(data, UserDataJsonContext.Default.UserData);
    }
}
