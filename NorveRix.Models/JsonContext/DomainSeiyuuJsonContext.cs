using System.Text.Json.Serialization;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Models.JsonContext;

[JsonSerializable(typeof(DomainSeiyuu))]
public partial class DomainSeiyuuJsonContext : JsonSerializerContext;
