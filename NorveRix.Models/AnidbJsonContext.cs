using System.Text.Json.Serialization;
using NorveRix.Models.Anidb;

namespace NorveRix.Models;

/// <summary>
///     JSON contexts for the AniDB models.
/// </summary>
public static partial class AnidbJsonContext
{
    [JsonSerializable(typeof(AnidbEpisode))]
    public partial class AnidbEpisodeJsonContext : JsonSerializerContext;

    [JsonSerializable(typeof(AnidbFileDetails))]
    public partial class AnidbFileDetailsJsonContext : JsonSerializerContext;
}
