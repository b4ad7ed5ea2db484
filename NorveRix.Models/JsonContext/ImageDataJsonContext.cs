using System.Text.Json.Serialization;
using NorveRix.Models.Images;

namespace NorveRix.Models.JsonContext;

[JsonSerializable(typeof(ImageData))]
public partial class ImageDataJsonContext : JsonSerializerContext;
