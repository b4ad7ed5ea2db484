/*
 * A persisted watch target row. The whole domain model is stored as JSON, and its start and end
 * dates are duplicated into columns. GetReadmodel rebuilds the model from the JSON alone and only
 * overrides its Id from the column.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Models.User.WatchHistory;
using System;
using System.Linq;
using System.Text.Json;

namespace NorveRix.Database.User.WatchHistory;

public sealed class UserWatchTargetStorageModel : IStorageModel<UserWatchTargetModel>
{
    public UserWatchTargetStorageModel()
    {
        Json = "{}";
        // Until Update runs, the target is treated as open-ended, with an end date of
        // DateTime.MaxValue.
        EndDate = DateTime.MaxValue;
    }

    public UserWatchTargetStorageModel(UserWatchTargetModel data) : this()
    {
        Update(data);
    }

    public DateTime EndDate { get; set; }
    public int Id { get; set; }
    public DateTime? IsDeleted { get; set; }
    public string Json { get; set; }
    public DateTime StartDate { get; set; }

    public UserWatchTargetModel GetReadmodel()
    {
        // StartDate and EndDate come from the JSON here, not from the columns.
        var data = string.IsNullOrEmpty(Json) ? null : JsonSerializer.Deserialize<UserWatchTargetModel>(Json, UserWatchTargetModelJsonContext.Default.UserWatchTargetModel);

        if (data == null)
        {
            data = new UserWatchTargetModel();
            data.Id = Id;
        }

        data.Id = Id;
        return data;

    }

    public void Update(UserWatchTargetModel data)
    {
        // Only a nonzero incoming Id must match; data Id 0 passes and resets the row's Id to 0.
        if (data.Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update watch session model with Id {Id} from a domain model with Id {data.Id}");
        }
        
        Id = data.Id;
        // The dates are copied to columns before the model is serialized, so both copies hold the
        // same values after Update.
        StartDate = data.StartDate;
        EndDate = data.EndDate;
        Json = JsonSerializer.Serialize(data, UserWatchTargetModelJsonContext.Default.UserWatchTargetModel);
    }
}
