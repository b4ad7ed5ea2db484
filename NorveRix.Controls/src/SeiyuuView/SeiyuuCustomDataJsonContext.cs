#pragma warning disable

using System.Text.Json;
using System.Text.Json.Serialization;

namespace NorveRix.Controls.SeiyuuView
{
    [JsonSourceGenerationOptions(JsonSerializerDefaults.General)]
    [JsonSerializable(typeof(SeiyuuCustomDataJson))]
    public partial class SeiyuuCustomDataJsonContext : JsonSerializerContext
    {
    }
}

#pragma warning restore
