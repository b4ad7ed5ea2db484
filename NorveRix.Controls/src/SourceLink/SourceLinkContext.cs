/*
 * Keeps one SourceLinkDetails row per provider in step with the anime that the focus manager has
 * in focus. The constructor subscribes to focus changes and ticket completions, builds the rows
 * and starts a first SetFocusAsync. SetFocusAsync loads the entry from the global cache and fills
 * the row for the entry's own provider. SetAdditionalMappingsAsync then fills the other row from
 * the primary mapping, and SetButtonState gates the buttons on the network connection. Changes to
 * the focused entry's LastUpdate or Title repeat the mapping step, and DisposeAsync unhooks every
 * event and releases the cache entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.Context;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Wrappers;
using NorveRix.Management.Managers.MisakaNetwork;
using NorveRix.Models.ApiRequests;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.FocusEngine;
using NorveRix.Settings.Interfaces.Provider;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.SourceLink;

/// <inheritdoc cref="IDisposableContext" />
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(SourceLinkContext))]
public sealed class SourceLinkContext : INotifyPropertyChanged, IDisposableContext
{
    private readonly IApiManager _apiManager;
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;
    private readonly NetworkConnectionMonitor _networkConnectionMonitor;
    private readonly IProviderManager _providerManager;

    /// <summary>
    /// Entry currently shown. While it is set, the context holds a cache claim on it and a
    /// PropertyChanged subscription to it. Both are undone before it is replaced and again on
    /// dispose.
    /// </summary>
    private AnimeDisplayModel? _focusedAnimeEntry;

    public SourceLinkContext(
        IFocusManager focusManager,
        IGlobalCache globalCache,
        IOpenInAssistant openInAssistant,
        NetworkConnectionMonitor networkConnectionMonitor,
        IClipboardWrapper clipboardWrapper,
        IApiManager apiManager,
        IProviderManager providerManager)
    {
        _focusManager = focusManager;
        _globalCache = globalCache;
        _networkConnectionMonitor = networkConnectionMonitor;
        _apiManager = apiManager;
        _providerManager = providerManager;

        // These handlers are removed again in DisposeAsync; while subscribed, the managers hold a
        // reference to this context.
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;
        _apiManager.TicketProcessingCompleted += ApiManagerOnTicketProcessingCompleted;

        // Rows are also read by index as (int)provider in SetButtonState and SetFocusAsync, so
        // each row's position must equal its provider's enum value.
        AnimeDetails =
        [
            // Ensure count is set, otherwise [x] will be out of bounds.
            new SourceLinkDetails(clipboardWrapper, openInAssistant, apiManager, DataProviders.Anidb),
            new SourceLinkDetails(clipboardWrapper, openInAssistant, apiManager, DataProviders.AniList)
        ];

        // Fills the rows for whatever is already focused without waiting, so the constructor
        // returns before the rows are populated.
        _ = SetFocusAsync();
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     The anime details for the currently focused entry.
    /// </summary>
    [SuppressMessage(
        "CodeQuality",
        "IDE0079:Remove unnecessary suppression",
        Justification = "It is here now, stop removing the fucking thing.")]
    public List<SourceLinkDetails> AnimeDetails
    {
        [SuppressMessage(
            "Usage",
            "MA0016:Prefer using collection abstraction instead of implementation",
            Justification = "SetCount requires a non-abstract class")]
        get;
    }

    /// <inheritdoc />
    public ValueTask DisposeAsync()
    {
        // A null entry means nothing was loaded, so there is no subscription or cache claim to
        // release.
        if (_focusedAnimeEntry is not null)
        {
            _focusedAnimeEntry.DomainAnime.PropertyChanged -= FocusedAnimeEntryOnPropertyChanged;
            _globalCache.EntryNoLongerUsed(_focusedAnimeEntry.Id);
        }

        _apiManager.TicketProcessingCompleted -= ApiManagerOnTicketProcessingCompleted;
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Re-enables refresh on a row once a ticket for the same provider and item finishes. Ids are
    /// compared as invariant strings: ItemId 1234 matches EntryId "1234", but never the "Unknown"
    /// placeholder.
    /// </summary>
    private void ApiManagerOnTicketProcessingCompleted(object? sender, ApiTicket e)
    {
        if (_focusedAnimeEntry is null)
        {
            return;
        }

        var targetEntry = AnimeDetails.Find(x => x.Provider == e.Provider);
        if (targetEntry is not null)
        {
            if (e.ItemId.ToString(CultureInfo.InvariantCulture) == targetEntry.EntryId)
            {
                targetEntry.CanRefresh = true;
            }
        }
    }

    // ReSharper disable once AsyncVoidMethod
    private async void FocusedAnimeEntryOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only LastUpdate or Title changes trigger work. The mappings are re-applied first, and
        // then the entry's own provider row gets the new date and title.
        var propertyName = e.PropertyName;
        if (propertyName is not "LastUpdate" and not "Title" ||
            _focusedAnimeEntry is null)
        {
            return;
        }

        await SetAdditionalMappingsAsync(_focusedAnimeEntry.Mappings)
            .ConfigureAwait(false);

        // First throws if the entry's provider has no row in AnimeDetails.
        var targetEntry = AnimeDetails.First(x => x.Provider == _focusedAnimeEntry.DomainAnime.Provider);
        targetEntry.LastUpdate = _focusedAnimeEntry.DomainAnime.LastUpdate.ToMimetoStandardDate();
        targetEntry.Title = _focusedAnimeEntry.DomainAnime.Title;
    }

    private void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        // Focus changes for other data types leave the rows untouched.
        if (e.FocusType == DataTypes.Anime)
        {
            _ = SetFocusAsync();
        }
    }

    // ReSharper disable once CognitiveComplexity
    private async Task SetAdditionalMappingsAsync(IEnumerable<AnimeMappingDisplayModel> mappings)
    {
        // The primary mapping is the first mapping flagged PrimaryMapping. With AniDB as display
        // provider, the mapping's ProviderId and Provider describe the other provider's row.
        // Otherwise its AnidbId fills the AniDB row.
        var primaryMapping = mappings.Select(x => x.DomainAnimeMapping).FirstOrDefault(x => x.PrimaryMapping);
        if (primaryMapping is not null)
        {
            if (_providerManager.DisplayProvider == DataProviders.Anidb)
            {
                var lastUpdate = await _globalCache.GetLastUpdateForShowAsync(
                        primaryMapping.ProviderId, primaryMapping.Provider)
                    .ConfigureAwait(false);

                SetupDetails(
                    primaryMapping.ProviderId,
                    lastUpdate,
                    primaryMapping.ProviderTitle,
                    primaryMapping.Provider,
                    true);
            }
            else
            {
                // A null AnidbId is looked up as 0, but SetupDetails still receives the null and
                // shows Unknown.
                var lastUpdate = await _globalCache.GetLastUpdateForShowAsync(
                        primaryMapping.AnidbId.GetValueOrDefault(),
                        DataProviders.Anidb)
                    .ConfigureAwait(false);

                SetupDetails(
                    primaryMapping.AnidbId,
                    lastUpdate,
                    primaryMapping.AnidbTitle,
                    DataProviders.Anidb,
                    true);
            }
        }
        else if (_providerManager.DisplayProvider == DataProviders.Anidb)
        {
            // Without a primary mapping, every non-AniDB row is reset to Unknown with its buttons
            // off.
            foreach (var providerDetails in AnimeDetails.Where(x => x.Provider is not DataProviders.Anidb))
            {
                SetupDetails(null, null, StaticStrings.Unknown, providerDetails.Provider, false);
            }
        }
        else
        {
            // When the display provider is not AniDB, only the AniDB row is reset.
            SetupDetails(null, null, StaticStrings.Unknown, DataProviders.Anidb, false);
        }
    }

    private void SetButtonState(
        DataProviders provider,
        bool state)
    {
        // Copy depends only on state, while open and refresh also need a connection. For example,
        // state true while offline gives CanCopy true, CanOpen false and CanRefresh false.
        AnimeDetails[(int)provider].CanCopy = state;
        AnimeDetails[(int)provider].CanOpen = _networkConnectionMonitor.IsConnected & state;
        AnimeDetails[(int)provider].CanRefresh = _networkConnectionMonitor.IsConnected & state;
    }

    private async Task SetFocusAsync()
    {
        var focusEntry = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime);

        // Stays true unless an entry is actually loaded, so a missing focus or a cache miss both
        // reset every row.
        var emptyFocus = true;
        if (focusEntry is not null)
        {
            // The previous entry is unhooked and released before loading the next one, so its
            // changes no longer update the rows.
            if (_focusedAnimeEntry is not null)
            {
                _focusedAnimeEntry.DomainAnime.PropertyChanged -= FocusedAnimeEntryOnPropertyChanged;
                _globalCache.EntryNoLongerUsed(_focusedAnimeEntry.Id);
            }

            _focusedAnimeEntry = await _globalCache.RetrieveEntryItemAsync(focusEntry.Id)
                .ConfigureAwait(false);

            if (_focusedAnimeEntry is not null)
            {
                // The entry's own provider picks which row holds its id, date and title.
                var providerNum = (int)_focusedAnimeEntry.DomainAnime.Provider;
                _focusedAnimeEntry.DomainAnime.PropertyChanged += FocusedAnimeEntryOnPropertyChanged;

                AnimeDetails[providerNum].EntryId = _focusedAnimeEntry.Id.ToString(CultureInfo.InvariantCulture);
                AnimeDetails[providerNum].LastUpdate = _focusedAnimeEntry.DomainAnime.LastUpdate.ToMimetoStandardDate();
                AnimeDetails[providerNum].Title = _focusedAnimeEntry.DomainAnime.Title;

                await SetAdditionalMappingsAsync(_focusedAnimeEntry.Mappings)
                    .ConfigureAwait(false);

                // Only the entry's own row is enabled here; the mapped row got its state in
                // SetupDetails.
                SetButtonState(_focusedAnimeEntry.DomainAnime.Provider, true);
                emptyFocus = false;

                // This must follow SetButtonState, which would otherwise overwrite it. Refresh
                // stays off while a ticket for this entry is open, until
                // ApiManagerOnTicketProcessingCompleted turns it back on.
                AnimeDetails[providerNum].CanRefresh =
                    !_apiManager.OpenTicketExistsFor(
                        _focusedAnimeEntry.DomainAnime.Provider,
                        DataTypes.Anime,
                        _focusedAnimeEntry.Id);
            }
        }

        if (emptyFocus)
        {
            // Every row gets placeholders and disabled buttons.
            foreach (var animeDetail in AnimeDetails)
            {
                animeDetail.EntryId = StaticStrings.Unknown;
                animeDetail.LastUpdate = StaticStrings.Unknown;
                animeDetail.Title = StaticStrings.None;

                SetButtonState(animeDetail.Provider, false);
            }
        }
    }

    private void SetupDetails(
        int? entryId,
        DateTime? lastUpdate,
        string title,
        DataProviders provider,
        bool buttonState)
    {
        // The row is found by its Provider value, and First throws if none matches.
        var targetEntry = AnimeDetails.First(x => x.Provider == provider);

        // A null id shows as Unknown; otherwise the id is formatted with the invariant culture,
        // e.g. 42 becomes "42".
        targetEntry.EntryId = entryId?.ToString(CultureInfo.InvariantCulture) ?? StaticStrings.Unknown;
        targetEntry.LastUpdate = lastUpdate.ToMimetoStandardDate();
        targetEntry.Title = title;

        // Applies the same connection-gated button rule used for the focused entry's own row.
        SetButtonState(provider, buttonState);
    }
}
