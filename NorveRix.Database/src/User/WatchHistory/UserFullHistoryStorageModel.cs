/*
 * A persisted full watch history row. The domain model lives entirely in JSON, with
 * FullRebuildDate copied out as a separate column. GetReadmodel restores the model from JSON and
 * stamps it with the row's Id.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Models.User.WatchHistory;
using System;
using System.Linq;
using System.Text.Json;

namespace NorveRix.Database.User.WatchHistory;

public sealed class UserFullHistoryStorageModel : IStorageModel<UserFullHistoryModel>
{
    public UserFullHistoryStorageModel()
    {
        Json = "{}";
    }

    public UserFullHistoryStorageModel(UserFullHistoryModel data) : this()
    {
        Update(data);
    }

    /// <summary>
    /// Written from LastRebuild by Update, but GetReadmodel takes LastRebuild from the JSON, not
    /// from this column.
    /// </summary>
    public DateTime? FullRebuildDate { get; set; }
    public int Id { get; set; }
    public DateTime? IsDeleted { get; set; }
    public string Json { get; set; }

    public UserFullHistoryModel GetReadmodel()
    {
        var data = string.IsNullOrEmpty(Json) ? null : JsonSerializer.Deserialize<UserFullHistoryModel>(Json, UserFullHistoryModelJsonContext.Default.UserFullHistoryModel);

        // Empty text or a JSON null yields an empty model.
        data ??= new UserFullHistoryModel();
        data.Id = Id;
        return data;
    }

    public void Update(UserFullHistoryModel data)
    {
        // Only a nonzero incoming Id must match. With data Id 0 the guard passes, and the next
        // line sets this row's Id to 0.
        if (data.Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update watch session model with Id {Id} from a domain model with Id {data.Id}");
        }

        Id = data.Id;
        FullRebuildDate = data.LastRebuild;
        Json = JsonSerializer.Serialize(data, UserFullHistoryModelJsonContext.Default.UserFullHistoryModel);
    }
}
