/*
 * Holds one provider's view of an anime: titles, dates, episode counts, genres, characters, airing
 * schedule and links to other providers. A newer read reaches an existing instance through Update,
 * which overwrites the provider data in place. Id and Provider are left as they were, so anything
 * holding this object keeps the same reference and identity.
 */
using System.ComponentModel;
using NorveRix.Models.Character;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Anime;

/// <summary>
///     Anime as read from one data provider.
/// </summary>
public sealed class DomainAnime : IProviderEntity, INotifyPropertyChanged
{
    public List<DomainShortCharacterInformation> Characters { get; set; } = [];

    public int? DurationInMinutes { get; set; }

    public DateTime? EndDate { get; set; }

    public int? Episodes { get; set; }

    public List<string> Genres { get; set; } = [];

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DomainAnimeTitles OtherTitles { get; set; } = new();

    public DataProviders Provider { get; set; }

    public DomainAnimeResources Resources { get; set; } = new();

    public List<DomainAiringSchedule> ScreeningDates { get; set; } = [];

    public string Season { get; set; } = string.Empty;

    public string Status { get; set; } = string.Empty;

    public string Title { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Takes the values of a newer copy of the same anime, so models holding this instance see them.
    /// </summary>
    public void Update(DomainAnime data)
    {
        // Lists and nested objects are assigned by reference, not copied, so this instance and
        // data share them afterwards; a change to either one's lists shows in both.
        Characters = data.Characters;
        DurationInMinutes = data.DurationInMinutes;
        EndDate = data.EndDate;
        Episodes = data.Episodes;
        Genres = data.Genres;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        OtherTitles = data.OtherTitles;
        Resources = data.Resources;
        ScreeningDates = data.ScreeningDates;
        Season = data.Season;
        Status = data.Status;
        Title = data.Title;
        // Id and Provider stay as they are, so the two only stay consistent when data describes
        // the same entry.
        Type = data.Type;
    }
}
