using System.Text.Json.Serialization;

namespace NorveRix.Models.User;

[JsonSerializable(typeof(UserData))]
public partial class UserDataJsonContext : JsonSerializerContext;
