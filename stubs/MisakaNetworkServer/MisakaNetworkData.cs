// Stand-in for the Misaka Network server's data store: the data set the hub answers from, read from a JSON file or built by a test.
using System.Text.Json;
using System.Text.Json.Serialization;
using MisakaNetwork.TransferModels.Anidb;
using MisakaNetwork.TransferModels.Unified;

namespace MisakaNetworkServer;

/// <summary>
///     Anime, characters, seiyuu, titles, mappings and images, each with its update date. Every read and write goes
///     through <see cref="Where{T}" /> and <see cref="Store{T}" />, which hold one lock, so pushes and reads may run
///     side by side.
/// </summary>
public sealed class MisakaNetworkData
{
    /// <summary>
    ///     camelCase names; enumerations as names or numbers.
    /// </summary>
    public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() }
    };

    private readonly Lock _lock = new();

    public List<UnifiedAnimeData> Anime { get; set; } = [];

    public List<UnifiedCharacterData> Characters { get; set; } = [];

    public List<UnifiedImage> Images { get; set; } = [];

    public List<UnifiedAnimeMapping> Mappings { get; set; } = [];

    public List<UnifiedSeiyuuData> Seiyuu { get; set; } = [];

    public List<AnidbAnimeTitles> Titles { get; set; } = [];

    public static MisakaNetworkData Load(string path) =>
        JsonSerializer.Deserialize<MisakaNetworkData>(File.ReadAllText(path), JsonOptions) ?? new MisakaNetworkData();

    /// <summary>
    ///     True when the entry changed after the date; dates without a zone count as local time.
    /// </summary>
    public static bool UpdatedSince(DateTime updated, DateTime since) => updated.ToUniversalTime() > since.ToUniversalTime();

    /// <summary>
    ///     Replaces the entries that match with the given one.
    /// </summary>
    public void Store<T>(List<T> entries, T entry, Predicate<T> sameEntry)
    {
        lock (_lock)
        {
            entries.RemoveAll(sameEntry);
            entries.Add(entry);
        }
    }

    public List<T> Where<T>(List<T> entries, Func<T, bool> predicate)
    {
        lock (_lock)
        {
            return entries.Where(predicate).ToList();
        }
    }
}
