/*
 * Keeps one character from a single provider as its Id, name and flags, with the full
 * DomainCharacter serialized to Json. A record comes either from a full DomainCharacter through
 * Update, or from a short character entry or a seiyuu role. The short forms carry only Id, name
 * and time and leave Json empty. Subclasses call the protected GetReadmodel with the user's
 * favorite entry and the anime join rows to rebuild the readmodel.
 */
using NorveRix.Database.UserBase;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.JsonContext;
using NorveRix.Models.Seiyuu;

using System.Text.Json;

namespace NorveRix.Database.ProviderBase;

public abstract class CharacterStorageBase : StorageBase
{
    protected CharacterStorageBase(DataProviders provider) : base(provider: provider)
    {
        Fullname = string.Empty;
        Json = string.Empty;
    }

    /// <summary>
    /// Unlike the seiyuu-role constructor, this one leaves IsPlaceholder false.
    /// </summary>
    protected CharacterStorageBase(DomainShortCharacterInformation shortCharacter, DateTime lastUpdate, DataProviders provider) : this(provider)
    {
        Id = shortCharacter.Id;
        Fullname = shortCharacter.CharacterName;
        LastUpdate = lastUpdate;
    }

    protected CharacterStorageBase(DomainSeiyuuRole role, DateTime lastUpdate, DataProviders provider) : this(provider)
    {
        Id = role.CharacterId;
        Fullname = role.CharacterName;
        IsPlaceholder = true;
        LastUpdate = lastUpdate;
    }

    protected CharacterStorageBase(DomainCharacter character, DataProviders provider) : this(provider)
    {
        Update(character);
    }

    public string Fullname { get; private set; }

    public void Update(DomainCharacter data)
    {
        if (data.Provider != Provider)
            throw new InvalidOperationException($"Cannot update an {Provider} character from a {data.Provider} readmodel");

        if (Id != 0 && Id != data.Id)
            throw new InvalidOperationException($"Cannot update character with Id {Id} from a readmodel with Id {data.Id}");

        Id = data.Id;
        Fullname = data.Name;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        Json = JsonSerializer.Serialize(data, DomainCharacterJsonContext.Default.DomainCharacter);
    }

    protected DomainCharacter GetReadmodel(UserFavoriteBase? favorite, IEnumerable<AnimeToCharacterJoinBase>? animeJoins)
    {
        var readmodel = (!string.IsNullOrEmpty(Json)
                            ? JsonSerializer.Deserialize(Json, DomainCharacterJsonContext.Default.DomainCharacter)
                            : null)
                        ?? new DomainCharacter
                        {
                            Id = Id,
                            IsPlaceholder = true
                        };
        // With no favorite row, IsFavorite is false. Provider is always set from this record,
        // replacing whatever the Json held.
        readmodel.IsFavorite = favorite?.IsFavorite ?? false;
        readmodel.Provider = Provider;

        // A null join list adds nothing. TryAdd keeps the first role per anime Id, so a second
        // join for the same anime is ignored instead of throwing.
        foreach (var animeJoin in animeJoins ?? new List<AnimeToCharacterJoinBase>())
            readmodel.AnimeRoles.TryAdd(animeJoin.AnimeId, animeJoin.Role.ConvertAnidbRoleToDomainRole());

        return readmodel;
    }
}
