/*
 * Keeps one anime from a single provider as searchable columns, with the full domain readmodel
 * serialized to Json. A record is built empty, from a full DomainAnime through Update, or as a
 * placeholder from an ography entry or a seiyuu role. Placeholders set only Id, title and time and
 * leave Json empty. GetReadmodel turns the stored Json back into a DomainAnime, or a bare stub
 * when Json is empty. It then lets subclasses add data through GetAdditionalReadmodelData.
 */
using NorveRix.Database.AnimeMapping;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.JsonContext;
using NorveRix.Models.Seiyuu;

using System.Text.Json;

namespace NorveRix.Database.ProviderBase;

public abstract class AnimeStorageBase : StorageBase
{
    /// <summary>
    /// All other constructors chain here, so every string is non-null and Mappings is an empty list
    /// before any data is copied.
    /// </summary>
    protected AnimeStorageBase(DataProviders provider) : base(provider: provider)
    {
        Id = 0;
        Json = string.Empty;
        Season = string.Empty;
        Title = string.Empty;
        Mappings = new List<AnimeMappingStorageModel>();
    }

    protected AnimeStorageBase(DomainAnime anime, DataProviders provider) : this(provider)
    {
        Update(anime);
    }

    protected AnimeStorageBase(DomainOgraphyEntry anime, DateTime lastUpdate, DataProviders provider) : this(provider)
    {
        Id = anime.Id;
        IsPlaceholder = true;
        LastUpdate = lastUpdate;
        Title = anime.Name;
    }

    protected AnimeStorageBase(DomainSeiyuuRole role, DateTime lastUpdate, DataProviders provider) : this(provider)
    {
        Id = role.AnimeId;
        IsPlaceholder = true;
        LastUpdate = lastUpdate;
        Title = role.AnimeTitle;
    }

    public ICollection<AnimeMappingStorageModel> Mappings { get; private set; }

    public string Season { get; private set; }

    public string Title { get; set; }

    public int? TotalEpisodes { get; set; }

    public DomainAnime GetReadmodel()
    {
        // Empty Json, or Json that deserializes to null, gives a stub with only Id and
        // IsPlaceholder; the stored Title is not carried over.
        var readmodel = (!string.IsNullOrEmpty(Json)
                            ? JsonSerializer.Deserialize(Json, DomainAnimeJsonContext.Default.DomainAnime)
                            : null)
                        ?? new DomainAnime
                        {
                            Id = Id,
                            IsPlaceholder = true
                        };
        GetAdditionalReadmodelData(readmodel);
        return readmodel;
    }

    public void Update(DomainAnime data)
    {
        if (data.Provider != Provider)
            throw new InvalidOperationException($"Cannot update an {Provider} entry from a {data.Provider} readmodel");

        // Id 0 marks a fresh record, so the first Update takes any Id; after that a record with Id
        // 42 fed a readmodel with Id 43 throws.
        if (Id != 0 && data.Id != Id)
            throw new InvalidOperationException($"Cannot update entry with Id {Id} with a readmodel with Id {data.Id}");

        Id = data.Id;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        Season = data.Season;
        Title = data.Title;
        TotalEpisodes = data.Episodes;
        Json = JsonSerializer.Serialize(data, DomainAnimeJsonContext.Default.DomainAnime);
    }

    /// <summary>
    /// GetReadmodel calls this hook after deserialization; the base adds nothing.
    /// </summary>
    protected virtual void GetAdditionalReadmodelData(DomainAnime readmodel)
    {
    }
}
