using System.Text.Json.Serialization;

namespace NorveRix.Controls.ControlsFiles.Blacklist;

[JsonSerializable(typeof(BlacklistExport))]
public partial class BlacklistExportJsonContext : JsonSerializerContext;
