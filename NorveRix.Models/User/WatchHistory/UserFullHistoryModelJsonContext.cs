using System.Text.Json.Serialization;

namespace NorveRix.Models.User.WatchHistory;

[JsonSerializable(typeof(UserFullHistoryModel))]
public partial class UserFullHistoryModelJsonContext : JsonSerializerContext;
