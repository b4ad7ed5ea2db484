using Microsoft.UI.Dispatching;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.OpenIn;
using NorveRix.Settings.Interfaces.Provider;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Extensions;
using VaraniumSharp.Interfaces.Caching;
using static VaraniumSharp.Enumerations.ServiceReuse;

namespace NorveRix.Management.Managers.Search;

[AutomaticContainerRegistration(typeof(ISearchManager), Singleton)]
public sealed class SearchManager : ISearchManager
{
    private readonly List<int>                       _coldSearchResults;
    private readonly DispatcherQueueHelper           _dispatcherQueueHelper;
    private readonly IGlobalCache                    _globalCache;
    private readonly ILogger                         _logger;
    private readonly IOpenInAssistant                _openInAssistant;
    private readonly IProviderManager                _providerManager;
    private readonly IQuickSelectAssistant           _quickSelectAssistant;
    private readonly SemaphoreSlim                   _searchSemaphore = new(1);
    private          int                             _attachedInstances;
    private          bool                            _blockSearch;
    private          bool                            _isSearching;
    private const    string                          BrowserText = " (Open in Browser)";
    private          string                          searchQuery;

    /// <summary>
    /// The object constructor of <see cref="SearchManager"/>.
    /// </summary>
    /// <param name="globalCache">An instance of <see cref="IGlobalCache"/>.</param>
    /// <param name="providerManager">An instance of <see cref="IProviderManager"/>.</param>
    /// <param name="logger">An instance of <see cref="ILogger"/>.</param>
    /// <param name="openInAssistant">An instance of <see cref="IOpenInAssistant"/>.</param>
    /// <param name="dispatcherQueueHelper">An instance of <see cref="DispatcherQueueHelper"/>.</param>
    /// <param name="quickSelectAssistant">An instance of <see cref="IQuickSelectAssistant"/>.</param>
    public SearchManager(IGlobalCache          globalCache,        IProviderManager        providerManager, ILogger logger,
                         IOpenInAssistant      openInAssistant,    DispatcherQueueHelper   dispatcherQueueHelper,
                         IQuickSelectAssistant quickSelectAssistant)
    {
        _globalCache                          =  globalCache;
        _providerManager                      =  providerManager;
        _logger                               =  logger;
        _openInAssistant                      =  openInAssistant;
        _dispatcherQueueHelper                =  dispatcherQueueHelper;
        _quickSelectAssistant                 =  quickSelectAssistant;
        _globalCache.CanAnimeSearchChanged    += AnimeCacheOnCanSearchChanged;
        Collection                            =  [];
        searchQuery                           =  string.Empty;
        SelectedSource                        =  string.Empty;
        CanChangeSource                       =  true;
        // The initial state comes from the cache and is updated later through
        // CanAnimeSearchChanged.
        _blockSearch                          =  !_globalCache.CanSearch;
        _coldSearchResults                    =  [];
        AvailableSource                       =  [];
        SetupSources();
        HandleCanSearchChange(_globalCache.CanSearch);
    }
    
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <inheritdoc />
    public List<string> AvailableSource { get; }

    /// <inheritdoc />
    public bool CanChangeSource { get; private set; }

    /// <inheritdoc />
    public bool CanClear { get; private set; }

    /// <inheritdoc />
    public bool CanSearch { get; private set; }

    /// <inheritdoc />
    public ObservableCollection<AnimeDisplayModel> Collection { get; }

    /// <inheritdoc />
    public int ResultEntries { get; private set; }

    /// <inheritdoc />
    public string SearchQuery
    {
        get => searchQuery;
        set
        {
            searchQuery = value;
            SetCanSearchValue();
        }
    }

    /// <inheritdoc />
    public string SelectedSource { get; set; }

    /// <inheritdoc />
    public void AttachReference()
    {
        _attachedInstances++;
        // Rehydrate only when IDs are held but the displayed list is empty, for example after the
        // last view detached and RemoveReference cleared it.
        if (_coldSearchResults.Count > 0 && Collection.Count == 0)
            RehydrateFromColdStorageAsync();
    }

    /// <inheritdoc />
    public void ClearSearchResults() => ClearSearchResults(true);

    /// <inheritdoc />
    public void RemoveReference()
    {
        _attachedInstances--;
        // While other views are still attached, their results stay visible.
        if (_attachedInstances > 0) return;
        // Resetting to zero keeps the count from going negative when removes outnumber attaches.
        _attachedInstances = 0;
        ClearSearchResults(false);
    }

    /// <inheritdoc />
    public async Task SearchForTextAsync()
    {
        // Only the open-in entries built in SetupSources end with this suffix, so the first (MIMETO)
        // source always falls through to the local lookup.
        if (SelectedSource.EndsWith(BrowserText))
        {
            OpenInBrowser(SearchQuery);
            return;
        }

        // Task.Run moves the lookup off the calling thread, which is why later collection changes
        // are sent through the dispatcher queue.
        await Task.Run(async () =>
                       {
                           // Any query that parses as an int is taken as an ID. For example, "42",
                           // " 42 " and "-3" all go to the ID lookup, while "42a" is searched as a
                           // title.
                           if (int.TryParse(SearchQuery, out _))
                           {
                               await WrapSearchLookupAsync(HandleIdSearchAsync).ConfigureAwait(false);
                           }
                           else
                           {
                               await WrapSearchLookupAsync(HandleTextSearchAsync).ConfigureAwait(false);
                           }
                       }).ConfigureAwait(false);
    }

    /// <summary>
    /// Event handler for when the cache changes if we can search or not.
    /// </summary>
    /// <param name="sender">The instance that raised the event.</param>
    /// <param name="e">Whether we can search or not.</param>
    private void AnimeCacheOnCanSearchChanged(object? sender, bool e) => HandleCanSearchChange(e);

    /// <summary>
    /// Clears the search results.
    /// </summary>
    /// <param name="cleanColdSearch">Determines if we should clean the cold search list or not.</param>
    private void ClearSearchResults(bool cleanColdSearch)
    {
        try
        {
            _searchSemaphore.Wait();
            _isSearching    = false;
            CanClear        = false;
            CanSearch       = false;
            CanChangeSource = false;

            // An explicit clear discards the stored IDs. The RemoveReference path keeps them so
            // results can be restored later.
            if (cleanColdSearch)
                _coldSearchResults.Clear();

            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() => { Collection.Clear(UnhookAction); });

            ResultEntries = 0;
        }
        finally
        {
            CanClear        = ResultEntries > 0;
            CanSearch       = true;
            CanChangeSource = true;
            _isSearching    = false;
            _searchSemaphore.Release();
        }
    }

    /// <summary>
    /// Handles the change in permissions to do the search (read only, etc).
    /// </summary>
    /// <param name="canSearch">Determines if we can search or not.</param>
    private void HandleCanSearchChange(bool canSearch)
    {
        _blockSearch = !canSearch;

        // During a search only the block flag is recorded. The finally block of the running search
        // restores the Can flags afterwards.
        if (_isSearching) return;
        CanSearch       = canSearch;
        CanChangeSource = canSearch;
    }

    /// <summary>
    /// Handles the ID search logic. Calls the provided API, gets the data, and handles it.
    /// </summary>
    /// <param name="idToSearchFor">The ID to search for, formatted on the correct API id naming scheme.</param>
    private async Task<List<AnimeDisplayModel>> HandleIdSearchAsync(string idToSearchFor)
    {
        // This relies on the query having passed int.TryParse with the same default number style
        // in SearchForTextAsync.
        var id     = int.Parse(idToSearchFor);
        var result = await _globalCache.RetrieveEntryItemAsync(id);

        if (result is not null)
        {
            // Only an ID that the cache actually resolves is added to quick selection. An unknown
            // ID yields an empty result and adds nothing.
            await _quickSelectAssistant.AddAnimeToQuickSelectAsync(id).ConfigureAwait(false);
            return [result];
        }

        return [];
    }

    /// <summary>
    /// Handles the title search logic.
    /// </summary>
    /// <param name="searchText">The title to search for.</param>
    private async Task<List<AnimeDisplayModel>> HandleTextSearchAsync(string searchText) =>
        await _globalCache.SearchForAnimeByTitleAsync(searchText).ConfigureAwait(false);

    /// <summary>
    /// Handle the logic for opening in browser.
    /// </summary>
    /// <param name="searchQuery">The search query for the current item.</param>
    private void OpenInBrowser(string searchQuery)
    {
        // Strip the suffix to recover the header used in OpenDetails. If no entry matches, a
        // warning is logged and nothing opens.
        var headerText = SelectedSource.Replace(BrowserText, "");
        var details    = _openInAssistant.OpenDetails.Find(x => x.Header == headerText);
        
        if (details is null)
        {
            _logger.Warning("Could not find Open In details for {OpenInHeader}", headerText);
            return;
        }
        
        details.Open(searchQuery);
    }

    /// <summary>
    /// Rehydrates the search cache from the cold storage/database.
    /// </summary>
    private async Task RehydrateFromColdStorageAsync()
    {
        try
        {
            await _searchSemaphore.WaitAsync().ConfigureAwait(false);
            var results = await _globalCache.RetrieveEntryItemsAsync(_coldSearchResults);
            
            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
                                                             {
                                                                 foreach (var item in results)
                                                                 {
                                                                     Collection.Add(item);
                                                                 }
                                                             });
            
            ResultEntries   = results.Count;
        }
        finally
        {
            _searchSemaphore.Release();
        }
    }

    /// <summary>
    /// Sets the CanSearch based on the query (not null) and other conditions.
    /// </summary>
    private void SetCanSearchValue()
    {
        if (_blockSearch)
        {
            CanSearch = false;
            return;
        }
        
        // Only null or empty text disables search. Whitespace-only text still enables it.
        CanSearch = !string.IsNullOrEmpty(SearchQuery);
    }

    /// <summary>
    /// Initialises the instance data.
    /// </summary>
    private void SetupSources()
    {
        // The local collection is added first, so index 0 always exists and is the default source.
        AvailableSource.Add($"{_providerManager.DisplayProvider} (MIMETO)");
        foreach (var openIn in _openInAssistant.OpenDetails)
        {
            AvailableSource.Add(openIn.Header + BrowserText);
        }

        SelectedSource = AvailableSource[0];
    }

    /// <summary>
    /// Unhooks all items within the current list.
    /// </summary>
    /// <param name="collection">The collection to unhook items on.</param>
    private void UnhookAction(ObservableCollection<AnimeDisplayModel> collection)
    {
        // Each displayed ID is reported to the cache as no longer used when the list is cleared.
        foreach (var item in collection)
        {
            _globalCache.EntryNoLongerUsed(item.Id);
        }
    }

    /// <summary>
    /// Wraps around the search lookup functionality.
    /// </summary>
    /// <param name="searchFunc">A delegate that takes in the similarity search term.</param>
    private async Task WrapSearchLookupAsync(Func<string, Task<List<AnimeDisplayModel>>> searchFunc)
    {
        try
        {
            // A semaphore with a count of one serialises searches, clears and rehydration, so a
            // second search waits until the first releases it.
            await _searchSemaphore.WaitAsync();
            _isSearching    = true;
            CanClear        = false;
            CanSearch       = false;
            CanChangeSource = false;
            // The query is read only after the semaphore is acquired, so it is the text present at
            // that moment that gets searched.
            var results = await searchFunc.Invoke(SearchQuery).ConfigureAwait(false);

            // Clear the lists
            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
                                                             {
                                                                 Collection.Clear(UnhookAction);
                                                                 _coldSearchResults.Clear();

                                                                 foreach (var item in results)
                                                                 {
                                                                     Collection.Add(item);
                                                                     // Only IDs are kept, in result order, so
                                                                     // RehydrateFromColdStorageAsync can rebuild the list
                                                                     // after every view has detached.
                                                                     _coldSearchResults.Add(item.Id);
                                                                 }
                                                             });

            ResultEntries   = results.Count;
        }
        catch (Exception e)
        {
            // Failures are logged and swallowed, so the awaiting caller always sees the task
            // complete normally.
            _logger.Error(e, "An error occurred while trying to search for {SearchQuery}", SearchQuery);
        }
        finally
        {
            // Clear stays disabled when a search returns nothing. After an error, ResultEntries
            // keeps its previous count.
            CanClear        = ResultEntries > 0;
            CanSearch       = true;
            CanChangeSource = true;
            _isSearching    = false;
            _searchSemaphore.Release();
        }
    }
}
