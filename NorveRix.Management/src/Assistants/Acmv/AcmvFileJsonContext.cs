using System.Text.Json.Serialization;

namespace NorveRix.Management.Assistants.Acmv;

[JsonSerializable(typeof(AcmvFile))]
public partial class AcmvFileJsonContext : JsonSerializerContext;
