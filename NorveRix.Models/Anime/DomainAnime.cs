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
}
