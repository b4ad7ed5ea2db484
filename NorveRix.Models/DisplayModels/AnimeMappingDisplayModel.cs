using System.ComponentModel;
using System.Globalization;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;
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
        domainAnimeMapping.BuildEpisodeMappings();
    }

    /// <summary>
    ///     The AniDB id the mapping maps from, as the user types it; text that is no number clears it.
    /// </summary>
    public string DisplayId
    {
        get => DomainAnimeMapping.AnidbId?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
        set => DomainAnimeMapping.AnidbId = int.TryParse(value, out var anidbId) ? anidbId : null;
    }

    /// <summary>
    ///     The provider of the id and title shown: AniDB's, the side the mapping maps from.
    /// </summary>
    public DataProviders DisplayProvider => DataProviders.Anidb;

    public string DisplayTitle { get; set; }

    public DomainAnimeMapping DomainAnimeMapping { get; set; }

    public int Id => DomainAnimeMapping.Id;

    /// <summary>
    ///     Synchronized once the Misaka Network has the mapping, Local before.
    /// </summary>
    public MappingLocation Location => DomainAnimeMapping.IsSynchronized ? MappingLocation.Synchronized : MappingLocation.Local;

    public event PropertyChangedEventHandler? PropertyChanged;
}
