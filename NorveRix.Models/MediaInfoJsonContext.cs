using System.Text.Json.Serialization;
using NorveRix.Models.MediaInfo;

namespace NorveRix.Models;

/// <summary>
///     JSON contexts for the media information models.
/// </summary>
public static partial class MediaInfoJsonContext
{
    [JsonSerializable(typeof(MediaItem))]
    public partial class MediaItemJsonContext : JsonSerializerContext;
}
