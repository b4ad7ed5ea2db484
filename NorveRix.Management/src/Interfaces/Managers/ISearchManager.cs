using System.Collections.ObjectModel;
using System.ComponentModel;
using NorveRix.Models.DisplayModels;

namespace NorveRix.Management.Interfaces.Managers;

/// <summary>
/// Defines the contract for managing search functionality and related UI interactions.
/// </summary>
public interface ISearchManager : IAttachableManager, INotifyPropertyChanged
{
    /// <summary>
    /// Gets a collection of available search sources by their DataProvider attribute name.
    /// </summary>
    List<string> AvailableSource { get; }

    /// <summary>
    /// Gets a value indicating whether the selected search source can be changed.
    /// </summary>
    bool CanChangeSource { get; }

    /// <summary>
    /// Gets a value indicating whether the search results can be cleared.
    /// </summary>
    bool CanClear { get; }

    /// <summary>
    /// Gets a value indicating whether searching is enabled.
    /// </summary>
    bool CanSearch { get; }

    /// <summary>
    /// Holds the results of the last search, and ClearSearchResults empties it.
    /// </summary>
    ObservableCollection<AnimeDisplayModel> Collection { get; }

    /// <summary>
    /// Gets the number of found results.
    /// </summary>
    int ResultEntries { get; }

    /// <summary>
    /// Gets or sets the search query text.
    /// </summary>
    string SearchQuery { get; set; }

    /// <summary>
    /// Gets or sets the name of the selected search source.
    /// </summary>
    string SelectedSource { get; set; } 
    
    /// <summary>
    /// Check CanClear before calling this.
    /// </summary>
    void ClearSearchResults();
    /// <summary>
    /// Uses SearchQuery and SelectedSource, so set both first; check CanSearch before calling this.
    /// </summary>
    Task SearchForTextAsync();
}
