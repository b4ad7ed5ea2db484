using System.ComponentModel;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Models.Character;

/// <summary>
///     Character as read from one data provider.
/// </summary>
public sealed class DomainCharacter : IProviderEntity, ICharacterStorageEntity, INotifyPropertyChanged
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

    /// <summary>
    ///     How many of the character's voice actors speak Japanese.
    /// </summary>
    public int JapaneseSeiyuuCount => Seiyuu.Count(x => x.Language.Equals("Japanese", StringComparison.OrdinalIgnoreCase));

    public DateTime LastUpdate { get; set; }

    public string Name { get; set; } = string.Empty;

    public int NumberOfAppearances => Animeography.Count;

    public DataProviders Provider { get; set; }

    /// <summary>
    ///     The character's role in the anime it is shown for; null when shown for none.
    /// </summary>
    public string? RoleForAnime => AnimeRoles.GetValueOrDefault(ShownAnimeId);

    public List<DomainShortSeiyuuInformation> Seiyuu { get; set; } = [];

    /// <summary>
    ///     The anime the character is shown for; 0 for none.
    /// </summary>
    public int ShownAnimeId { get; private set; }

    /// <summary>
    ///     The user's watch status of the anime the character is shown for; Unknown when shown for none.
    /// </summary>
    public WatchStatus WatchStatus { get; private set; }

    /// <summary>
    ///     Raised with the new value when IsFavorite changes.
    /// </summary>
    public event EventHandler<bool>? FavoriteValueChanged;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Shows the character for the anime (0 for none) with the user's watch status of it.
    /// </summary>
    public void ShowForAnime(int animeId, WatchStatus watchStatus)
    {
        ShownAnimeId = animeId;
        WatchStatus = watchStatus;
    }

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
