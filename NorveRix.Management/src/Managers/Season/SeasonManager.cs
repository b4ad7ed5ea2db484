/*
 * Keeps the list of seasons from the global cache and the anime of the selected season in
 * observable collections for the UI. LoadSeasonDetailsAsync fills SeasonData once and selects the
 * season matching the current date. Setting SelectedSeason starts LoadSeasonDataAsync, which
 * clears and refills AnimeForSelectedSeason and updates the next and previous flags. One semaphore
 * makes season loading, anime loading and clearing run one at a time. AttachReference and
 * RemoveReference count users, so the anime list is cleared when none remain and reloaded when a
 * user attaches to an empty list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Management.HelperFunctions;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.Anime;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Season;
using Microsoft.UI.Dispatching;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Extensions;

namespace NorveRix.Management.Managers.Season;

/// <summary>
/// Manager class for handling seasons and the <see cref="AnimeDisplayModel"/>s occuring in those seasons
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Cannot currently test code that interacts with WinUI components")]
[AutomaticContainerRegistration(typeof(ISeasonManager), ServiceReuse.Singleton)]
public sealed class SeasonManager : ISeasonManager
{
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;
    private readonly ObservableCollectionUnhooking _observableCollectionUnhooking;
    private readonly SemaphoreSlim _seasonSemaphore;
    /// <summary>
    /// Incremented by AttachReference and decremented by RemoveReference; the anime list is cleared
    /// once it reaches zero or below.
    /// </summary>
    private int _attachedInstances;
    /// <summary>
    /// Set after the first completed season load so later calls to LoadSeasonDetailsAsync return
    /// early; it stays false after a failure, so a later call tries again.
    /// </summary>
    private bool _seasonsLoaded;
    private SeasonDetails _selectedSeason;

    /// <summary>
    /// Instantiates a new <see cref="SeasonManager"/>
    /// </summary>
    /// <param name="globalCache">An implementation of <see cref="IGlobalCache"/></param>
    /// <param name="dispatcherQueueHelper">An instance of <see cref="DispatcherQueueHelper"/></param>
    /// <param name="logger">An instance of <see cref="ILogger"/> used for logging</param>
    /// <param name="observableCollectionUnhooking">The helper function used when values are removed from an
    /// <see cref="ObservableCollection{T}"/>.</param>
    public SeasonManager(IGlobalCache globalCache, DispatcherQueueHelper dispatcherQueueHelper, ILogger logger,
        ObservableCollectionUnhooking observableCollectionUnhooking)
    {
        _globalCache = globalCache;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _observableCollectionUnhooking = observableCollectionUnhooking;
        _logger = logger.ForContext<SeasonManager>();
        SeasonData = [];
        AnimeForSelectedSeason = [];
        IsEnabled = true;
        // An initial count of 1 lets only one load or clear hold the semaphore at a time.
        _seasonSemaphore = new(1);
    }

    #region Properties

    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    /// <inheritdoc />
    public ObservableCollection<AnimeDisplayModel> AnimeForSelectedSeason { get; }

    /// <inheritdoc />
    public bool CanSelectNextSeason { get; private set; }

    /// <inheritdoc />
    public bool CanSelectPreviousSeason { get; private set; }

    /// <inheritdoc />
    public int EntriesForSeason { get; private set; }

    /// <inheritdoc />
    public bool IsEnabled { get; private set; }

    /// <inheritdoc />
    public ObservableCollection<SeasonDetails> SeasonData { get; }

    /// <inheritdoc />
    public SeasonDetails SelectedSeason
    {
        get => _selectedSeason;
        set
        {
            // Assigning the same season again neither raises PropertyChanged nor reloads its
            // anime.
            if (_selectedSeason == value) return;
            _selectedSeason = value;
            PropertyChanged?.Invoke(this, new(nameof(SelectedSeason)));
            // The task is discarded; LoadSeasonDataAsync logs its own errors and waits on the
            // semaphore, so rapid selections load one after another.
            _ = LoadSeasonDataAsync(_selectedSeason);
        }
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    public void AttachReference()
    {
        _attachedInstances++;
        // Only load content once and when the animes wasn't loaded before
        if (AnimeForSelectedSeason.Count == 0 && !string.IsNullOrEmpty(SelectedSeason.Season))
        {
            _ = LoadSeasonDataAsync(SelectedSeason);
        }
    }

    /// <inheritdoc />
    public async Task LoadSeasonDetailsAsync()
    {
        if (_seasonsLoaded)
        {
            _logger.Debug("Not loading seasons as they are already loaded");
            return;
        }
        try
        {
            await _seasonSemaphore.WaitAsync().ConfigureAwait(false);
            // Checked again after acquiring the semaphore, so a caller that waited behind the
            // first load does not add the seasons a second time.
            if (_seasonsLoaded)
            {
                _logger.Debug("Not loading seasons as they are already loaded");
                return;
            }
            Stopwatch watch = Stopwatch.StartNew();
            _logger.Debug("Loading season data");
            IsEnabled = false;
            var seasons = await _globalCache.GetSeasonsAsync().ConfigureAwait(false);
            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
            {
                foreach (var season in seasons)
                {
                    SeasonData.Add(season);
                }
                // FirstOrDefault gives the default value when no season matches the current date.
                // Assigning the property starts the anime load, which waits until this method
                // releases the semaphore in its finally block.
                SelectedSeason = SeasonData.FirstOrDefault(x => x.Season == DateTimeExtensions.GetSeason(DateTime.Now));
                IsEnabled = true;
            });
            _seasonsLoaded = true;
            watch.Stop();
            _logger.Information("Loading of season data completed in {Duration}", watch.Elapsed);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while loading seasons");
        }
        finally
        {
            _seasonSemaphore.Release();
        }
    }

    /// <inheritdoc />
    public void RemoveReference()
    {
        _attachedInstances--;
        if (_attachedInstances > 0) return;
        try
        {
            // Waits synchronously so that clearing cannot interleave with a load that is still
            // filling the list.
            _seasonSemaphore.Wait();
            // Clear all animes to save resources
            AnimeForSelectedSeason.Clear(_observableCollectionUnhooking.UnhookAction);
        }
        finally
        {
            _seasonSemaphore.Release();
        }
    }

    /// <inheritdoc />
    public void SelectNextSeason()
    {
        // Next means a lower index, so SeasonData[0] is the furthest season reachable with next.
        // With the selection at index 2, next picks index 1 and previous picks index 3. The
        // CanSelect flags guard the ends of the list.
        var currentPosition = SeasonData.IndexOf(_selectedSeason);
        SelectedSeason = SeasonData[currentPosition - 1];
    }

    /// <inheritdoc />
    public void SelectPreviousSeason()
    {
        var currentPosition = SeasonData.IndexOf(_selectedSeason);
        SelectedSeason = SeasonData[currentPosition + 1];
    }

    private async Task LoadSeasonDataAsync(SeasonDetails seasonToLoad)
    {
        try
        {
            await _seasonSemaphore.WaitAsync();
            // IsEnabled and both navigation flags are turned off while loading, so the UI cannot
            // change season partway through a load.
            const bool enabled = false;
            IsEnabled = enabled;
            SetNextAndPreviousSeason(enabled);
            AnimeForSelectedSeason.Clear(_observableCollectionUnhooking.UnhookAction);
            var animeForSeason = await _globalCache.RetrieveAnimeForSeasonAsync(seasonToLoad.Season).ConfigureAwait(false);
            EntriesForSeason = animeForSeason.Count;
            // The items are added and the controls re-enabled on the dispatcher queue. The
            // semaphore is released in finally as soon as this call returns.
            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(Run);

            return;

            void Run()
            {
                foreach (var anime in animeForSeason)
                {
                    AnimeForSelectedSeason.Add(anime);
                }
                IsEnabled = true;
                SetNextAndPreviousSeason(true);
            }
        }
        catch (Exception e)
        {
            // The error is logged rather than rethrown because callers discard the returned task.
            _logger.Error(e, "An error occurred while retrieving anime for season {Season}", seasonToLoad.Season);
        }
        finally
        {
            _seasonSemaphore.Release();
        }
    }

    private void SetNextAndPreviousSeason(bool enabled)
    {
        // The Season strings are compared. With three seasons and the selection at index 0,
        // CanSelectNextSeason is false and CanSelectPreviousSeason is true. Passing false clears
        // both flags whatever is selected.
        CanSelectNextSeason = enabled && SeasonData[0].Season != _selectedSeason.Season;
        CanSelectPreviousSeason = enabled && SeasonData[^1].Season != _selectedSeason.Season;
    }

    #endregion
}
