// Stand-in for AniDB's own records behind its UDP API: the users and files the stand-in knows, read from a JSON file or built by a test.
using System.Text.Json;

namespace AnidbUdpServer;

/// <summary>
///     Each file is a set of named values: "fid", "size" and "ed2k" find it; the others are what the FILE masks ask
///     for (see <see cref="FileFields" />). Values missing from a file are answered empty, or 0 for numbers.
/// </summary>
public sealed class AnidbData
{
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    public List<Dictionary<string, JsonElement>> Files { get; set; } = [];

    /// <summary>
    ///     The accounts AUTH accepts; with none listed, any user name and password is accepted.
    /// </summary>
    public List<AnidbUser> Users { get; set; } = [];

    public static AnidbData Load(string path) =>
        JsonSerializer.Deserialize<AnidbData>(File.ReadAllText(path), JsonOptions) ?? new AnidbData();

    public Dictionary<string, JsonElement>? FindFile(long size, string ed2K) =>
        Files.Find(x => Value(x, "size") == size.ToString() &&
                        string.Equals(Value(x, "ed2k"), ed2K, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    ///     The value as the reply writes it: strings as given, numbers as written in the JSON, "" when missing.
    /// </summary>
    public static string Value(Dictionary<string, JsonElement> file, string name) =>
        !file.TryGetValue(name, out var value) ? string.Empty
        : value.ValueKind == JsonValueKind.String ? value.GetString() ?? string.Empty
        : value.GetRawText();
}

public sealed record AnidbUser(string Username, string Password);
