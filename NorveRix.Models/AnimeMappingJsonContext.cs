using System.Text.Json.Serialization;
using NorveRix.Models.AnimeMapping;

namespace NorveRix.Models;

/// <summary>
///     JSON contexts for the anime mapping models.
/// </summary>
public static partial class AnimeMappingJsonContext
{
    [JsonSerializable(typeof(DomainAnimeMapping))]
    public partial class DomainAnimeMappingJsonContext : JsonSerializerContext;
}
