using System.Text.Json.Serialization;

namespace NorveRix.Models.User.WatchHistory;

[JsonSerializable(typeof(UserWeeklyWatchHistoryModel))]
public partial class WeeklyWatchHistoryModelJsonContext : JsonSerializerContext;
