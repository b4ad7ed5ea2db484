using System.Text.Json.Serialization;
using NorveRix.Models.Character;

namespace NorveRix.Models.JsonContext;

[JsonSerializable(typeof(DomainCharacter))]
public partial class DomainCharacterJsonContext : JsonSerializerContext;
