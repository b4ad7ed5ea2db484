using System.Text.Json.Serialization;
using NorveRix.Models.Anime;

namespace NorveRix.Models.JsonContext;

[JsonSerializable(typeof(DomainAnime))]
public partial class DomainAnimeJsonContext : JsonSerializerContext;
