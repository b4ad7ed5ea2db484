using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Models.Character;

/// <summary>
///     Character as read from one data provider.
/// </summary>
public sealed class DomainCharacter : IProviderEntity, ICharacterStorageEntity
{
    public DomainCharacter()
    {
    }

    /// <summary>
    ///     Builds a character from the short entry an anime lists, with its role in that anime.
    /// </summary>
    public DomainCharacter(DomainShortCharacterInformation character, int animeId, string roleType,
        DateTime lastUpdate)
    {
        Id = character.Id;
        Name = character.CharacterName;
        Seiyuu = [.. character.Seiyuu];
        AnimeRoles[animeId] = roleType;
        LastUpdate = lastUpdate;
    }

    public List<DomainOgraphyEntry> Animeography { get; set; } = [];

    /// <summary>
    ///     The character's role per anime Id.
    /// </summary>
    public Dictionary<int, string> AnimeRoles { get; set; } = [];

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsFavorite
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            FavoriteValueChanged?.Invoke(this, value);
        }
    }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public string Name { get; set; } = string.Empty;

    public DataProviders Provider { get; set; }

    public List<DomainShortSeiyuuInformation> Seiyuu { get; set; } = [];

    /// <summary>
    ///     Raised with the new value when IsFavorite changes.
    /// </summary>
    public event EventHandler<bool>? FavoriteValueChanged;

    /// <summary>
    ///     Takes the provider data of a newer read of the same character. IsFavorite is the user's and is kept.
    /// </summary>
    public void Update(DomainCharacter data)
    {
        Animeography = data.Animeography;
        AnimeRoles = data.AnimeRoles;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        Name = data.Name;
        Seiyuu = data.Seiyuu;
    }
}
