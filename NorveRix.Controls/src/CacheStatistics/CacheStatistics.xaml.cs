/*
 * Gathers the injected caches that also implement ICacheInformation into one observable list and
 * shows it as a "Cache" page in a settings pane. The constructor tests each cache against
 * ICacheInformation with a type pattern and adds only those that match, in parameter order. Caches
 * that do not implement it are skipped without error. The ISettingControl members place the page
 * under the statistics navigation entry.
 */
using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.WinUI.Interfaces.SettingPane;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Collections.ObjectModel;

// ReSharper disable once CheckNamespace
namespace NorveRix.Controls.CacheStatistics;

[ExcludeFromCodeCoverage]
public sealed partial class CacheStatistics : UserControl, ISettingControl
{
    public CacheStatistics(IGlobalCache globalCache,
                           IAnimeCache animeCache,
                           ICharacterCache characterCache,
                           ISeiyuuCache seiyuuCache,
                           IAnimeMappingCache animeMappingCache,
                           IFileCache fileCache,
                           IUserDataCache userDataCache,
                           IWatchSessionCache watchSessionCache,
                           IWatchEntryCache watchEntryCache,
                           IWatchHistoryCache watchHistoryCache,
                           ILastKnownPositionCache lastKnownPositionCache)
    {
        // The collection is filled before InitializeComponent runs, so it already holds every
        // matching cache when the XAML content is built.
        Caches = [];

        // The order of these checks sets the list order: the global cache comes first and the
        // last-known-position cache comes last.
        if (globalCache is ICacheInformation globalInfo) Caches.Add(globalInfo);

        if (animeCache is ICacheInformation animeInfo) Caches.Add(animeInfo);

        if (characterCache is ICacheInformation characterInfo) Caches.Add(characterInfo);

        if (seiyuuCache is ICacheInformation seiyuuInfo) Caches.Add(seiyuuInfo);

        if (animeMappingCache is ICacheInformation animeMappingInfo) Caches.Add(animeMappingInfo);

        if (fileCache is ICacheInformation fileInfo) Caches.Add(fileInfo);

        if (userDataCache is ICacheInformation userDataInfo) Caches.Add(userDataInfo);

        if (watchSessionCache is ICacheInformation watchSessionInfo) Caches.Add(watchSessionInfo);

        if (watchEntryCache is ICacheInformation watchEntryInfo) Caches.Add(watchEntryInfo);

        if (watchHistoryCache is ICacheInformation watchHistoryInfo) Caches.Add(watchHistoryInfo);

        if (lastKnownPositionCache is ICacheInformation lastKnownPositionInfo) Caches.Add(lastKnownPositionInfo);

        InitializeComponent();
    }

    /// <summary>
    /// Private and get-only, so this collection instance stays the same after the constructor.
    /// </summary>
    ObservableCollection<ICacheInformation> Caches { get; }

    public int ControlIndex => 1;

    public string ControlTitle => "Cache";

    public int NavigationEntryIndex => 10;

    public string NavigationEntryTitle => ConfigurationCategories.Statistics;

    public Symbol NavigationGlyph => Symbol.Calculator;
}
