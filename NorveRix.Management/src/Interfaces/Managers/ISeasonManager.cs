using System.Collections.ObjectModel;
using System.ComponentModel;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Season;

namespace NorveRix.Management.Interfaces.Managers;

/// <summary>
/// Interface for managing seasonal anime data and interactions.
/// </summary>
public interface ISeasonManager : IAttachableManager, INotifyPropertyChanged
{
    /// <summary>
    /// Gets the collection of anime shows for the selected season.
    /// </summary>
    ObservableCollection<AnimeDisplayModel> AnimeForSelectedSeason { get; }

    /// <summary>
    /// Gets a value indicating whether the app can select the next available season (chronologically).
    /// </summary>
    bool CanSelectNextSeason { get; }

    /// <summary>
    /// Gets a value indicating whether the app can select the previous available season.
    /// </summary>
    bool CanSelectPreviousSeason { get; }

    /// <summary>
    /// Gets the number of entries for the currently selected season.
    /// </summary>
    int EntriesForSeason { get; }

    /// <summary>
    /// Gets a value indicating whether season data is enabled based on internal state.
    /// </summary>
    bool IsEnabled { get; }

    /// <summary>
    /// Gets the collection of all loaded seasonal data.
    /// </summary>
    ObservableCollection<SeasonDetails> SeasonData { get; }

    /// <summary>
    /// Gets or sets the currently selected season.
    /// </summary>
    SeasonDetails SelectedSeason { get; set; }

    /// <summary>
    /// Asynchronously loads season details for the selected year and season.
    /// </summary>
    Task LoadSeasonDetailsAsync();

    /// <summary>
    /// Moves the SelectedSeason forward to the next season if the Minimum Display Shifter allows
    /// </summary>
    void SelectNextSeason();

    /// <summary>
    /// Moves the selected season back from the current season to the previous season if possible
    /// </summary>
    void SelectPreviousSeason();
}
