using System.ComponentModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Seiyuu;

/// <summary>
///     Voice actor as read from one data provider.
/// </summary>
public sealed class DomainSeiyuu : IProviderEntity, ISeiyuuStorageEntity, INotifyPropertyChanged
{
    public DomainSeiyuu()
    {
    }

    /// <summary>
    ///     Builds a voice actor from the short entry a character lists, with the role for that
    ///     character in that anime.
    /// </summary>
    public DomainSeiyuu(DomainShortSeiyuuInformation seiyuu, int characterId, int animeId, DateTime lastUpdate)
    {
        Id = seiyuu.Id;
        Name = seiyuu.Name;
        Language = seiyuu.Language;
        LastUpdate = lastUpdate;
        Roles.Add(new DomainSeiyuuRole
        {
            AnimeId = animeId,
            CharacterId = characterId
        });
    }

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

    public string? Language { get; set; }

    public DateTime LastUpdate { get; set; }

    public string Name { get; set; } = string.Empty;

    /// <summary>
    ///     How many anime the voice actor has roles in.
    /// </summary>
    public int NumberOfAppearances => Roles.Select(x => x.AnimeId).Distinct().Count();

    public DataProviders Provider { get; set; }

    public List<DomainSeiyuuRole> Roles { get; set; } = [];

    /// <summary>
    ///     The user's watch status of what the voice actor is shown for, set by the view showing them; Unknown until then.
    /// </summary>
    public WatchStatus TopWatchStatus { get; set; }

    /// <summary>
    ///     Raised with the new value when IsFavorite changes.
    /// </summary>
    public event EventHandler<bool>? FavoriteValueChanged;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Takes the provider data of a newer read of the same voice actor. IsFavorite is the user's and is kept.
    /// </summary>
    public void Update(DomainSeiyuu data)
    {
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        Language = data.Language;
        LastUpdate = data.LastUpdate;
        Name = data.Name;
        Roles = data.Roles;
    }
}
