using System.Text.Json.Serialization;

namespace NorveRix.Models.User;

[JsonSerializable(typeof(DomainQueueModel))]
public partial class DomainQueueModelJsonContext : JsonSerializerContext;
