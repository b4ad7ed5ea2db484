using System.Text.Json.Serialization;

namespace NorveRix.Models.User.WatchHistory;

[JsonSerializable(typeof(UserWatchTargetModel))]
public partial class UserWatchTargetModelJsonContext : JsonSerializerContext;
