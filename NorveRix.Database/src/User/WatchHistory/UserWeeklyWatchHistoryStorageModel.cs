/*
 * A persisted weekly watch history row. Week and Year are stored as columns, and the whole domain
 * model is stored as JSON. GetReadmodel restores the model from the JSON and then overrides Id,
 * IsPlaceholder and LastUpdate from the columns.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Models.Enumerations;
using NorveRix.Models.User.WatchHistory;
using System;
using System.Linq;
using System.Text.Json;

namespace NorveRix.Database.User.WatchHistory;

public sealed class UserWeeklyWatchHistoryStorageModel : IProviderStorageModel<UserWeeklyWatchHistoryModel>, IStorageModel<UserWeeklyWatchHistoryModel>
{
    public UserWeeklyWatchHistoryStorageModel()
    {
        Json = "{}";
    }

    public UserWeeklyWatchHistoryStorageModel(UserWeeklyWatchHistoryModel data) : this()
    {
        Update(data);
    }

    public int Id { get; set; }
    public DateTime? IsDeleted { get; set; }
    public bool IsPlaceholder { get; set; }
    public string Json { get; set; }
    public DateTime LastUpdate { get; set; }
    public int Week { get; set; }
    public int Year { get; set; }

    public UserWeeklyWatchHistoryModel GetReadmodel()
    {
        // Empty text or a JSON null falls back to an empty model below.
        var data = string.IsNullOrEmpty(Json) ? null : JsonSerializer.Deserialize<UserWeeklyWatchHistoryModel>(Json, WeeklyWatchHistoryModelJsonContext.Default.UserWeeklyWatchHistoryModel);

        if (data == null)
        {
            data = new UserWeeklyWatchHistoryModel();
        }

        // These three fields always come from the columns; Week and Year come from the JSON.
        data.Id = Id;
        data.IsPlaceholder = IsPlaceholder;
        data.LastUpdate = LastUpdate;
        return data;
    }

    public void Update(UserWeeklyWatchHistoryModel data)
    {
        // Throws only when both Ids are nonzero and differ; row 2 with data Id 0 passes.
        if (Id != 0 && data.Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update weekly watch history model with Id {Id} from a domain model with Id {data.Id}");
        }

        // An incoming Id of 0 leaves the row's Id as it was, so row 2 stays 2.
        if (data.Id != 0)
        {
            Id = data.Id;
        }
        Week = data.Week;
        Year = data.Year;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;

        // The JSON is written last and holds the full incoming model, including its own Id.
        Json = JsonSerializer.Serialize(data, WeeklyWatchHistoryModelJsonContext.Default.UserWeeklyWatchHistoryModel);
    }
}
