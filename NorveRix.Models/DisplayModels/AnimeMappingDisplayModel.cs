using System.ComponentModel;
using NorveRix.Models.AnimeMapping;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.DisplayModels;

/// <summary>
///     An anime mapping as the views show it, under the AniDB title it maps from; its episode mappings are expanded
///     when it is made.
/// </summary>
public sealed class AnimeMappingDisplayModel : ICacheEntry, INotifyPropertyChanged
{
    public AnimeMappingDisplayModel(DomainAnimeMapping domainAnimeMapping)
    {
        DomainAnimeMapping = domainAnimeMapping;
        DisplayTitle = domainAnimeMapping.AnidbTitle;
        domainAnimeMapping.ExpandEpisodesIntoEpisodeMappings();
    }

    public string DisplayTitle { get; set; }

    public DomainAnimeMapping DomainAnimeMapping { get; set; }

    public int Id => DomainAnimeMapping.Id;

    public event PropertyChangedEventHandler? PropertyChanged;
}
