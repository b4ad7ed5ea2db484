using System.ComponentModel;
using NorveRix.Models.AnimeMapping;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     An anime mapping as the views show it, under the AniDB title it maps from.
/// </summary>
public sealed class AnimeMappingDisplayModel : ICacheEntry, INotifyPropertyChanged
{
    public AnimeMappingDisplayModel(DomainAnimeMapping domainAnimeMapping)
    {
        DomainAnimeMapping = domainAnimeMapping;
        DisplayTitle = domainAnimeMapping.AnidbTitle;
    }

    public string DisplayTitle { get; set; }

    public DomainAnimeMapping DomainAnimeMapping { get; set; }

    public int Id => DomainAnimeMapping.Id;

    public event PropertyChangedEventHandler? PropertyChanged;
}
