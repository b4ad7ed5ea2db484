/*
 * Keeps the seiyuu list a pane shapes and shows. The list is filled from the global cache when the
 * focus manager reports a newly focused anime or character and the matching toggle is on. Each
 * refill goes through ShowAsync, which, under a semaphore, releases the cache entries held for the
 * old list, swaps in the new one and rebuilds the bound collection on the UI thread. The toggles
 * live in a small JSON object that is read from the pane's stored custom data and sent out through
 * the update callback on every change.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.UI.Xaml.Controls;
using NorveRix.Controls.Interfaces.Context;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomShaping;

namespace NorveRix.Controls.SeiyuuView;

/// <summary>
/// The seiyuu of the focused anime, or of the focused character, as the toggles allow; choosing a
/// seiyuu focuses it.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(SeiyuuViewContext))]
public sealed class SeiyuuViewContext : FullShapingContextBase, ICustomShapingContext
{
    /// <summary>
    /// The key under which the toggles' JSON is stored and found again among the custom entries.
    /// </summary>
    private const string CustomDataName = "SeiyuuView";
    private readonly ObservableCollection<SeiyuuDisplayModel> _collection = [];
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;
    /// <summary>
    /// Lets one caller at a time into ShowAsync, so two refills cannot release or replace the held
    /// entries at once.
    /// </summary>
    private readonly SemaphoreSlim _retrievalSemaphore = new(1);
    private readonly SeiyuuCustomDataJson _customData = new();
    /// <summary>
    /// Whichever of these two is set is what ShowAsync later tells the cache is no longer in use.
    /// </summary>
    private List<SeiyuuDisplayModel> _animeSeiyuu = [];
    private CharacterDisplayModel? _character;
    private Action<string, string?>? _updateFunc;

    public SeiyuuViewContext(DispatcherQueueHelper dispatcherQueueHelper, IFocusManager focusManager,
        IGlobalCache globalCache) : base(dispatcherQueueHelper)
    {
        _focusManager = focusManager;
        _globalCache = globalCache;
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;
    }

    /// <summary>
    /// Whether a newly focused anime's seiyuu are shown.
    /// </summary>
    public bool AnimeAllowed
    {
        get => _customData.AnimeAllowed;
        set
        {
            // Every flip is saved at once, but nothing is fetched again, so the shown list only
            // changes with the next focus.
            _customData.AnimeAllowed = value;
            StoreCustomData();
        }
    }

    /// <summary>
    /// Whether a newly focused character's seiyuu are shown.
    /// </summary>
    public bool CharacterAllowed
    {
        get => _customData.CharacterAllowed;
        set
        {
            _customData.CharacterAllowed = value;
            StoreCustomData();
        }
    }

    /// <summary>
    /// What the seiyuu shown belong to.
    /// </summary>
    public string DisplayInfo { get; private set; } = string.Empty;

    public int SeiyuuCount => _collection.Count;

    public SeiyuuDisplayModel? SelectedItem
    {
        get;
        set
        {
            field = value;
            if (value is not null)
            {
                // The focus change is not awaited, and this context's name is passed along as its
                // source.
                _ = _focusManager.SetFocusAsync(value.Id, DataTypes.Seiyuu, nameof(SeiyuuViewContext));
            }
        }
    }

    public override async ValueTask DisposeAsync()
    {
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;
        // Showing an empty list makes the cache release the seiyuu and the character still held.
        await ShowAsync([], null, string.Empty).ConfigureAwait(false);
        await base.DisposeAsync().ConfigureAwait(false);
    }

    public void InitCustomFilters(List<CustomEntryStorageModel> filterEntries)
    {
        // If there is no stored entry, or it has no JSON, the defaults stay, both true.
        var json = filterEntries.Find(x => x.PropertyName == CustomDataName)?.CustomData?.CustomDataJson;
        if (json is null)
        {
            return;
        }

        var stored = JsonSerializer.Deserialize(json, SeiyuuCustomDataJsonContext.Default.SeiyuuCustomDataJson);
        if (stored is not null)
        {
            // Going through the setters sends the data straight back out through the update
            // function, if one is set.
            AnimeAllowed = stored.AnimeAllowed;
            CharacterAllowed = stored.CharacterAllowed;
        }
    }

    public override async Task InitAsync(GridView sortingGrid)
    {
        await InitAsync(_collection, sortingGrid, [typeof(SeiyuuDisplayModel)], [typeof(SeiyuuDisplayModel)],
            [typeof(SeiyuuDisplayModel)]).ConfigureAwait(false);
        // At start, only the focused anime is loaded, never a focused character.
        await FocusAsync(_focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime)).ConfigureAwait(false);
    }

    public void SetUpdateFunc(Action<string, string?> updateFunc)
    {
        _updateFunc = updateFunc;
    }

    private async Task FocusAsync(FocusEntry? focusEntry)
    {
        if (focusEntry is null)
        {
            return;
        }

        // A focus of any other type, or one whose toggle is off, leaves the current list as it is.
        if (focusEntry.FocusType == DataTypes.Anime && AnimeAllowed)
        {
            var anime = await _globalCache.RetrieveEntryItemAsync(focusEntry.Id).ConfigureAwait(false);
            if (anime is not null)
            {
                var seiyuu = await _globalCache.GetSeiyuuForAnimeAsync(anime.Id).ConfigureAwait(false);
                seiyuu.ForEach(x => x.DomainSeiyuu.TopWatchStatus = anime.UserData.CurrentWatchStatus);
                // The anime is released right away; only its seiyuu stay held until the next
                // ShowAsync.
                _globalCache.EntryNoLongerUsed(anime.Id);
                await ShowAsync(seiyuu, null, anime.DomainAnime.Title).ConfigureAwait(false);
            }
        }
        else if (focusEntry.FocusType == DataTypes.Character && CharacterAllowed)
        {
            var character = await _globalCache.GetCharacterByIdAsync(focusEntry.Id).ConfigureAwait(false);
            if (character is not null)
            {
                await _globalCache.LoadSeiyuuForCharacterAsync(character).ConfigureAwait(false);
                character.Seiyuu.ForEach(x => x.DomainSeiyuu.TopWatchStatus = character.DomainCharacter.WatchStatus);
                // The list argument is empty here; ShowAsync shows the character's own Seiyuu
                // instead.
                await ShowAsync([], character, character.DomainCharacter.Name).ConfigureAwait(false);
            }
        }
    }

    private void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        _ = FocusAsync(e);
    }

    /// <summary>
    /// Shows the anime's seiyuu, or the character's, and hands back what was shown before.
    /// </summary>
    private async Task ShowAsync(List<SeiyuuDisplayModel> animeSeiyuu, CharacterDisplayModel? character, string displayInfo)
    {
        await _retrievalSemaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            _animeSeiyuu.ForEach(x => _globalCache.SeiyuuNoLongerInUse(x.Id));
            if (_character is not null)
            {
                _globalCache.CharacterNoLongerInUse(_character.Id);
            }

            _animeSeiyuu = animeSeiyuu;
            _character = character;
            // Waits for the UI thread, so the semaphore stays held until the collection is
            // rebuilt.
            DispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
            {
                _collection.Clear();
                // A character takes precedence: when one is set, its Seiyuu are shown and the list
                // argument is ignored.
                foreach (var seiyuu in character?.Seiyuu ?? animeSeiyuu)
                {
                    _collection.Add(seiyuu);
                }

                DisplayInfo = displayInfo;
                // SeiyuuCount is computed from the collection, so its change is raised by hand.
                OnPropertyChanged(nameof(SeiyuuCount));
            });
        }
        finally
        {
            _retrievalSemaphore.Release();
        }
    }

    private void StoreCustomData()
    {
        _updateFunc?.Invoke(CustomDataName, JsonSerializer.Serialize(_customData, SeiyuuCustomDataJsonContext.Default.SeiyuuCustomDataJson));
    }
}
