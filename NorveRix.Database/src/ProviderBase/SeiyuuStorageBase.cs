/*
 * Keeps one voice actor from a single provider as name, language and flags, with the full
 * DomainSeiyuu serialized to Json. A record comes from a full DomainSeiyuu through Update, or from
 * a short entry as a placeholder with empty Json. UpdateRoles reads the current readmodel through
 * the subclass's GetReadmodelHelper, adds an anime and character pair, and writes the Json back,
 * so roles build up across calls. The protected GetReadmodel rebuilds the readmodel and overlays
 * favorite state, provider and language.
 */
using NorveRix.Database.UserBase;
using NorveRix.Models.Anime;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.JsonContext;
using NorveRix.Models.Seiyuu;

using System.Text.Json;

namespace NorveRix.Database.ProviderBase;

public abstract class SeiyuuStorageBase : StorageBase
{
    protected SeiyuuStorageBase(DataProviders provider) : base(provider: provider)
    {
        Fullname = string.Empty;
        Json = string.Empty;
        Language = string.Empty;
    }

    protected SeiyuuStorageBase(DomainShortSeiyuuInformation shortSeiyuu, DateTime lastUpdate, DataProviders provider) : this(provider)
    {
        Id = shortSeiyuu.Id;
        Fullname = shortSeiyuu.Name;
        Language = shortSeiyuu.Language;
        IsPlaceholder = true;
        LastUpdate = lastUpdate;
    }

    protected SeiyuuStorageBase(DomainSeiyuu seiyuu, DataProviders provider) : this(provider)
    {
        Update(seiyuu);
    }

    public string Fullname { get; private set; }

    public string Language { get; private set; }

    public void Update(DomainSeiyuu data)
    {
        if (data.Provider != Provider)
            throw new InvalidOperationException($"Cannot update an {Provider} seiyuu from a {data.Provider} readmodel");

        if (Id != 0 && Id != data.Id)
            throw new InvalidOperationException($"Cannot update seiyuu with Id {Id} from a readmodel with Id {data.Id}");

        Id = data.Id;
        Fullname = data.Name;
        // A null language is stored as empty, so this column is never null.
        Language = data.Language ?? string.Empty;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        Json = JsonSerializer.Serialize(data, DomainSeiyuuJsonContext.Default.DomainSeiyuu);
    }

    public void UpdateRoles(DomainAnime anime, DomainShortCharacterInformation character)
    {
        var readmodel = GetReadmodelHelper();
        // Roles are unique by character and anime pair. The same character in a second anime adds
        // a new role; repeating an existing pair adds nothing.
        if (!readmodel.Roles.Exists(x => x.CharacterId == character.Id && x.AnimeId == anime.Id))
        {
            readmodel.Roles.Add(new DomainSeiyuuRole
            {
                AnimeId = anime.Id,
                AnimeTitle = anime.Title,
                CharacterId = character.Id,
                CharacterName = character.CharacterName
            });
        }

        // Json is rewritten even when no role was added.
        Json = JsonSerializer.Serialize(readmodel, DomainSeiyuuJsonContext.Default.DomainSeiyuu);
    }

    protected DomainSeiyuu GetReadmodel(UserFavoriteBase? favorite, string language)
    {
        var readmodel = (!string.IsNullOrEmpty(Json)
                            ? JsonSerializer.Deserialize(Json, DomainSeiyuuJsonContext.Default.DomainSeiyuu)
                            : null)
                        ?? new DomainSeiyuu
                        {
                            Id = Id,
                            IsPlaceholder = true
                        };
        readmodel.Provider = Provider;
        readmodel.IsFavorite = favorite?.IsFavorite ?? false;
        // The caller's language replaces whatever language the Json held.
        readmodel.Language = language;
        return readmodel;
    }

    protected abstract DomainSeiyuu GetReadmodelHelper();
}
