/*
 * Keeps a bindable list of characters that follows the focus manager: a focused anime shows its
 * characters and a focused seiyuu shows the characters they voice, each only while its toggle is
 * on. Focus events start FocusAsync without awaiting it. FocusAsync loads the entry through the
 * global cache and passes it to ShowAsync, which, under a one-slot semaphore, hands the previously
 * held anime or seiyuu characters back to the cache before swapping in the new ones. The toggles
 * are reported through the update function as JSON booleans and read back by InitCustomFilters.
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

namespace NorveRix.Controls.CharacterView;

/// <summary>
/// The characters of the focused anime, or of the focused seiyuu, as the toggles allow; choosing a
/// character focuses it.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(CharacterViewContext))]
public sealed class CharacterViewContext : FullShapingContextBase, ICustomShapingContext
{
    private readonly ObservableCollection<CharacterDisplayModel> _collection = [];
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;
    /// <summary>
    /// Lets only one ShowAsync run at a time, because unawaited focus events can overlap while the
    /// held entries are released and replaced.
    /// </summary>
    private readonly SemaphoreSlim _retrievalSemaphore = new(1);
    private AnimeDisplayModel? _anime;
    /// <summary>
    /// Held only while a seiyuu's characters are shown; each one is released to the cache when they
    /// are replaced.
    /// </summary>
    private List<CharacterDisplayModel> _seiyuuCharacters = [];
    private Action<string, string?>? _updateFunc;

    public CharacterViewContext(DispatcherQueueHelper dispatcherQueueHelper, IFocusManager focusManager,
        IGlobalCache globalCache) : base(dispatcherQueueHelper)
    {
        _focusManager = focusManager;
        _globalCache = globalCache;
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;
    }

    /// <summary>
    /// Whether a newly focused anime's characters are shown.
    /// </summary>
    public bool AnimeAllowed
    {
        get;
        set
        {
            field = value;
            // The value goes out as a JSON boolean, the form InitCustomFilters deserializes. A
            // change affects only the next focus; the characters already shown stay.
            _updateFunc?.Invoke(nameof(AnimeAllowed), JsonSerializer.Serialize(value));
        }
    } = true;

    public int CharacterCount => _collection.Count;

    /// <summary>
    /// What the characters shown belong to.
    /// </summary>
    public string DisplayInfo { get; private set; } = string.Empty;

    /// <summary>
    /// Whether a newly focused seiyuu's characters are shown.
    /// </summary>
    public bool SeiyuuAllowed
    {
        get;
        set
        {
            field = value;
            _updateFunc?.Invoke(nameof(SeiyuuAllowed), JsonSerializer.Serialize(value));
        }
    } = true;

    public CharacterDisplayModel? SelectedItem
    {
        get;
        set
        {
            field = value;
            if (value is not null)
            {
                _ = _focusManager.SetFocusAsync(value.Id, DataTypes.Character, nameof(CharacterViewContext));
            }
        }
    }

    public override async ValueTask DisposeAsync()
    {
        // Unhooking first stops new focus events from refilling the list; the empty ShowAsync then
        // releases the held anime or characters.
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;
        await ShowAsync(null, [], string.Empty).ConfigureAwait(false);
        await base.DisposeAsync().ConfigureAwait(false);
    }

    public void InitCustomFilters(List<CustomEntryStorageModel> filterEntries)
    {
        // Entries without JSON are skipped, and property names other than the two toggles are
        // ignored. Setting through the properties also reports the value again if an update
        // function is already set.
        foreach (var entry in filterEntries.Where(x => x.CustomData?.CustomDataJson is not null))
        {
            var allowed = JsonSerializer.Deserialize<bool>(entry.CustomData!.CustomDataJson!);
            if (entry.PropertyName == nameof(AnimeAllowed))
            {
                AnimeAllowed = allowed;
            }
            else if (entry.PropertyName == nameof(SeiyuuAllowed))
            {
                SeiyuuAllowed = allowed;
            }
        }
    }

    public override async Task InitAsync(GridView sortingGrid)
    {
        await InitAsync(_collection, sortingGrid, [typeof(CharacterDisplayModel)], [typeof(CharacterDisplayModel)],
            [typeof(CharacterDisplayModel)]).ConfigureAwait(false);
        // Fills the list from whatever anime is focused when the pane opens; with none focused,
        // FocusAsync returns at once.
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

        // Refocusing the anime already shown does nothing, e.g. with anime 12 shown, focusing 12
        // again reloads nothing. While no anime is held, `_anime?.Id` is null, so any id passes.
        if (focusEntry.FocusType == DataTypes.Anime && AnimeAllowed && focusEntry.Id != _anime?.Id)
        {
            var anime = await _globalCache.RetrieveEntryItemAsync(focusEntry.Id).ConfigureAwait(false);
            if (anime is not null)
            {
                await _globalCache.LoadCharactersForAnimeAsync(anime).ConfigureAwait(false);
                await ShowAsync(anime, [], anime.DomainAnime.Title).ConfigureAwait(false);
            }
        }
        else if (focusEntry.FocusType == DataTypes.Seiyuu && SeiyuuAllowed)
        {
            var seiyuu = await _globalCache.GetSeiyuuByIdAsync(focusEntry.Id).ConfigureAwait(false);
            if (seiyuu is not null)
            {
                var characters = await _globalCache.GetCharactersForSeiyuuAsync(seiyuu.Id).ConfigureAwait(false);
                // Only the characters are kept, so the seiyuu is handed back at once; the
                // characters are released later, when ShowAsync replaces them.
                _globalCache.SeiyuuNoLongerInUse(seiyuu.Id);
                await ShowAsync(null, characters, seiyuu.DomainSeiyuu.Name).ConfigureAwait(false);
            }
        }
    }

    private void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        _ = FocusAsync(e);
    }

    /// <summary>
    /// Shows the anime's characters, or the seiyuu's, and hands back what was shown before.
    /// </summary>
    private async Task ShowAsync(AnimeDisplayModel? anime, List<CharacterDisplayModel> seiyuuCharacters, string displayInfo)
    {
        await _retrievalSemaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            if (_anime is not null)
            {
                _globalCache.EntryNoLongerUsed(_anime.Id);
            }

            // Before any seiyuu has been shown, this list is empty and nothing is released.
            _seiyuuCharacters.ForEach(x => _globalCache.CharacterNoLongerInUse(x.Id));
            _anime = anime;
            _seiyuuCharacters = seiyuuCharacters;
            DispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
            {
                _collection.Clear();
                // When an anime is given, its characters are used and the seiyuu list passed in is
                // empty. For a seiyuu, ShowForAnime receives 0 and WatchStatus.Unknown.
                foreach (var character in anime?.Characters ?? seiyuuCharacters)
                {
                    character.DomainCharacter.ShowForAnime(anime?.Id ?? 0, anime?.UserData.CurrentWatchStatus ?? WatchStatus.Unknown);
                    _collection.Add(character);
                }

                DisplayInfo = displayInfo;
                // Clearing and filling the collection does not raise CharacterCount, so it is
                // raised here.
                OnPropertyChanged(nameof(CharacterCount));
            });
        }
        finally
        {
            _retrievalSemaphore.Release();
        }
    }
}
