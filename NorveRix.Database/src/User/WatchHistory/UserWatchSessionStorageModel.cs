/*
 * A persisted watch session row tagged with the User provider. Id, LastUpdate, IsPlaceholder and
 * IsDeleted come from StorageBase. Update copies the domain values into the columns and stamps
 * LastUpdate with the current UTC time. GetReadmodel copies them back without the UserData and
 * WatchEntries navigations.
 */
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.Data;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User.WatchHistory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorveRix.Database.User.WatchHistory;

public sealed class UserWatchSessionStorageModel : StorageBase, Interfaces.IProviderStorageModel<UserWatchSessionModel>, Interfaces.IStorageModel<UserWatchSessionModel>
{
    /// <summary>
    /// Passing DataProviders.User to the base tags every session row with that provider.
    /// </summary>
    public UserWatchSessionStorageModel() : base(DataProviders.User)
    {
        SessionName = string.Empty;
        ProviderEpisodeType = string.Empty;
    }

    public UserWatchSessionStorageModel(UserWatchSessionModel model) : this()
    {
        Update(model);
    }

    public int? CurrentEpisode { get; set; }
    public DateTime? EndDate { get; set; }
    public int? EndEpisode { get; set; }
    public bool IsCurrentSession { get; set; }
    public string ProviderEpisodeType { get; set; }
    public string SessionName { get; set; }
    public DateTime? StartDate { get; set; }
    public int? StartEpisode { get; set; }
    /// <summary>
    /// Copied both ways unchanged; Update never generates a new Guid.
    /// </summary>
    public Guid UniqueCreationIdentifier { get; set; }
    public UserDataStorageModel? UserData { get; set; }
    public int UserDataId { get; set; }
    /// <summary>
    /// The null! placeholder stays until the entries are loaded or assigned.
    /// </summary>
    public ICollection<UserWatchEntryStorageModel> WatchEntries { get; set; } = null!;
    public WatchStatus WatchStatus { get; set; }
    
    /// <summary>
    /// Returns LastUpdate as stored, which is the time of the last Update rather than any value the
    /// domain model supplied.
    /// </summary>
    public  UserWatchSessionModel GetReadmodel()
    {
        return new UserWatchSessionModel
        {
            Id = Id,
            UserDataId = UserDataId,
            IsCurrentSession = IsCurrentSession,
            StartDate = StartDate,
            StartEpisode = StartEpisode,
            EndDate = EndDate,
            EndEpisode = EndEpisode,
            CurrentEpisode = CurrentEpisode,
            LastUpdate = LastUpdate,
            IsPlaceholder = IsPlaceholder,
            IsDeleted = IsDeleted,
            ProviderEpisodeType = ProviderEpisodeType,
            WatchStatus = WatchStatus,
            SessionName = SessionName,
            UniqueCreationIdentifier = UniqueCreationIdentifier
        };
    }

    public void Update(UserWatchSessionModel data)
    {
        // Only a nonzero incoming Id must match the row; an incoming 0 passes and sets the row's
        // Id to 0.
        if (data.Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update watch session model with Id {Id} from a domain model with Id {data.Id}");
        }

        Id = data.Id;
        UserDataId = data.UserDataId;
        IsCurrentSession = data.IsCurrentSession;
        StartDate = data.StartDate;
        StartEpisode = data.StartEpisode;
        EndDate = data.EndDate;
        EndEpisode = data.EndEpisode;
        CurrentEpisode = data.CurrentEpisode;
        // The incoming LastUpdate is ignored. A session read at 10:00 and saved at 10:05 comes
        // back with 10:05 UTC.
        LastUpdate = DateTime.UtcNow;
        IsPlaceholder = data.IsPlaceholder;
        IsDeleted = data.IsDeleted;
        ProviderEpisodeType = data.ProviderEpisodeType;
        WatchStatus = data.WatchStatus;
        SessionName = data.SessionName;
        UniqueCreationIdentifier = data.UniqueCreationIdentifier;
    }
}
