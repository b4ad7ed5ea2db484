using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;
using NorveRix.Repository.ExtensionMethods;
using NorveRix.Repository.Interfaces;
using NorveRix.Settings.Interfaces.Provider;
using VaraniumSharp.Attributes;
using VaraniumSharp.Extensions;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;

namespace NorveRix.Controls.Mapping;

/// <summary>
///     ViewModel for the anime mapping
/// </summary>
[AutomaticContainerRegistration(typeof(AnimeMappingContext))]
public sealed class AnimeMappingContext : INotifyPropertyChanged, IAsyncDisposable
{
    #region Property Fields

    private readonly IDialogs _dialogs;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly IFocusManager _focusManager;
    private readonly IGlobalCache _globalCache;
    private readonly IMappingAssistant _mappingAssistant;
    private readonly IProviderManager _providerManager;
    private readonly IRepositoryManager _repositoryManager;
    private readonly XamlRootHelper _xamlRootHelper;

    #endregion

    #region Fields

    private bool _autoMapEnabled;
    private bool _buttonsEnabled;
    private bool _collectionHasChanges;
    private AnimeDisplayModel _focusedAnime;
    private bool _gridEnabled;
    private bool _saveButtonEnabled;

    #endregion

    public AnimeMappingContext(IFocusManager focusManager,
        IGlobalCache globalCache,
        IRepositoryManager repositoryManager,
        IMappingAssistant mappingAssistant,
        IDialogs dialogs,
        DispatcherQueueHelper dispatcherQueueHelper,
        XamlRootHelper xamlRootHelper,
        IProviderManager providerManager)
    {
        _focusManager = focusManager;
        _globalCache = globalCache;
        _repositoryManager = repositoryManager;
        _mappingAssistant = mappingAssistant;
        _dialogs = dialogs;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _xamlRootHelper = xamlRootHelper;
        _providerManager = providerManager;

        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;

        AnimeMappings = [];
        GridEnabled = true;

        // The header texts are chosen once at construction and do not follow later changes of the
        // display provider.
        IdText = providerManager.DisplayProvider == DataProviders.Anidb
            ? StaticStrings.ProviderId
            : StaticStrings.AnidbId;
        TitleText = providerManager.DisplayProvider == DataProviders.Anidb
            ? StaticStrings.ProviderTitle
            : StaticStrings.AnidbTitle;
    }

    #region Events

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    #region Public Methods

    #region Control Methods

    /// <summary>
    ///     Called when add button is pressed: adds a new mapping for the focused anime
    /// </summary>
    public void AddNewMapping()
    {
        if (_focusedAnime is null)
            return;
        var mapping = new AnimeMappingDisplayModel(new DomainAnimeMapping(_focusedAnime.Id, _focusedAnime.DomainAnime.Provider, EditState.New)
        {
            IsNew = true, InitialSetup = true, MappingType = MappingTypes.UserCreated, ProviderTitle = _focusedAnime.DomainAnime.Title
        });
        AddMapping(mapping);
        CollectionHasChanges = true;
        SaveButtonEnabled = false;
        AutoMapEnabled = false;
    }

    /// <summary>
    ///     Called when cancel button is pressed
    /// </summary>
    public async Task CancelChanges()
    {
        // Without a XamlRoot the confirmation dialog has nowhere to show, so cancel does nothing.
        if (_xamlRootHelper.XamlRoot is not null)
        {
            var result = await _dialogs
                .ShowConfirmationDialog("Are you sure?"
                    , "This will undo all your changes, are you sure?"
                    , _xamlRootHelper.XamlRoot)
                .ConfigureAwait(false);
            if (!result)
                return;
            // Rebuilds from the in-memory focused anime, discarding local edits to the list.
            if (_focusedAnime is not null)
                SetupMappings(_focusedAnime);
            ButtonsEnabled = _focusedAnime is not null;
            AutoMapEnabled = _focusedAnime is not null;
            CollectionHasChanges = false;
            SaveButtonEnabled = false;
        }
    }

    #endregion

    /// <summary>
    ///     Cleanup items as needed
    /// </summary>
    /// <returns>Completed value task</returns>
    public ValueTask DisposeAsync()
    {
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;
        if (_focusedAnime is not null)
            _globalCache.EntryNoLongerUsed(_focusedAnime.Id);
        // UnhookAction detaches this context's handlers from each domain mapping in the list.
        AnimeMappings.Clear(UnhookAction);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    ///     Initialization method
    /// </summary>
    public async Task InitAsync()
    {
        var entry = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime);
        if (entry is null)
            return;
        await GetFocusedAnimeAsync(entry.Id).ConfigureAwait(false);
    }

    /// <summary>
    ///     Runs the mapping assistant on the currently focused item
    /// </summary>
    public async Task RunAutoMappingAsync()
    {
        if (_focusedAnime is null)
            return;
        SaveButtonEnabled = false;
        ButtonsEnabled = false;
        AutoMapEnabled = false;
        var entryBeingSaved = _focusedAnime.Id;
        var results = await _mappingAssistant.AttemptToAutoMapAnimeAsync(_focusedAnime.Id,
                _focusedAnime.DomainAnime.Provider)
            .ConfigureAwait(false);
        // The focused anime can change during the await. Results are only reloaded for the entry
        // that was auto-mapped.
        if (entryBeingSaved == _focusedAnime?.Id)
        {
            if (results)
                await GetFocusedAnimeAsync(entryBeingSaved).ConfigureAwait(false);
            ButtonsEnabled = true;
            GridEnabled = true;
        }

        // These run whether or not focus changed, so the buttons are never left disabled after an
        // auto-map attempt.
        ButtonsEnabled = true;
        AutoMapEnabled = true;
    }

    /// <summary>
    ///     Saves all the anime mappings
    /// </summary>
    public void SaveAnimeMappings()
    {
        // The call returns at once. The save runs on the thread pool and its task is discarded.
        _ = Task.Run(async () =>
        {
            // Snapshot the anime and its mappings first, so a focus change or list edit during the
            // save cannot alter what gets saved.
            var animeToHandle = _focusedAnime;
            if (animeToHandle is null)
                return;
            var mappingsToHandle = AnimeMappings.ToList();
            var entryBeingSaved = _focusedAnime?.Id;
            // Everything, including the grid, is disabled while the save is in flight to stop
            // edits racing it.
            SaveButtonEnabled = false;
            CollectionHasChanges = false;
            ButtonsEnabled = false;
            AutoMapEnabled = false;
            GridEnabled = false;
            var result = await _mappingAssistant.SaveMappingsAsync(animeToHandle, mappingsToHandle)
                .ConfigureAwait(false);
            // Focus may have moved to another anime while the save was awaited. Only reload and
            // re-enable the buttons if the same anime is still focused; the grid is enabled again
            // either way.
            if (entryBeingSaved == _focusedAnime?.Id)
            {
                if (result)
                    await GetFocusedAnimeAsync(animeToHandle.Id).ConfigureAwait(false);
                ButtonsEnabled = true;
            }
            GridEnabled = true;
        });
    }

    #endregion

    #region Properties

    /// <summary>
    ///     Observable collection containing display models
    /// </summary>
    public ObservableCollection<AnimeMappingDisplayModel> AnimeMappings { get; }

    /// <summary>
    ///     Toggle for enabling and disabling auto mapping button
    /// </summary>
    public bool AutoMapEnabled
    {
        get => _autoMapEnabled;
        private set
        {
            if (_autoMapEnabled == value)
                return;
            // Same masking as ButtonsEnabled: auto-mapping can only be enabled while the displayed
            // provider is not DataProviders.Anidb.
            _autoMapEnabled = _providerManager.DisplayProvider != DataProviders.Anidb && value;
            OnPropertyChanged(nameof(AutoMapEnabled));
        }
    }

    /// <summary>
    ///     Toggle for enabling and disabling save and auto map buttons
    /// </summary>
    public bool ButtonsEnabled
    {
        get => _buttonsEnabled;
        private set
        {
            if (_buttonsEnabled == value)
                return;
            // When the displayed provider is DataProviders.Anidb, the stored value is always
            // false, so these buttons stay disabled whatever is passed in. The early return
            // compares against the incoming value, not the masked one.
            _buttonsEnabled = _providerManager.DisplayProvider != DataProviders.Anidb && value;
            OnPropertyChanged(nameof(ButtonsEnabled));
        }
    }

    /// <summary>
    ///     Property to handle enable state of cancel button
    /// </summary>
    public bool CollectionHasChanges
    {
        get => _collectionHasChanges;
        private set
        {
            if (_collectionHasChanges == value)
                return;
            _collectionHasChanges = value;
            OnPropertyChanged(nameof(CollectionHasChanges));
        }
    }

    /// <summary>
    ///     Property to handle grid enabled state
    /// </summary>
    public bool GridEnabled
    {
        get => _gridEnabled;
        private set
        {
            if (_gridEnabled == value)
                return;
            _gridEnabled = value;
            OnPropertyChanged(nameof(GridEnabled));
        }
    }

    public string IdText { get; }

    /// <summary>
    ///     Property to handle enable state of save button
    /// </summary>
    public bool SaveButtonEnabled
    {
        get => _saveButtonEnabled;
        private set
        {
            if (_saveButtonEnabled == value)
                return;
            _saveButtonEnabled = value;
            OnPropertyChanged(nameof(SaveButtonEnabled));
        }
    }

    public string TitleText { get; }

    #endregion

    #region Event Handlers

    private void DomainModelOnRemoveFromCollectionEvent(object? sender, EventArgs e)
    {
        if (sender is not DomainAnimeMapping obj)
            return;
        // Detach before removing, so the removed mapping no longer raises events into this
        // context.
        obj.RemoveFromCollectionEvent -= DomainModelOnRemoveFromCollectionEvent;
        obj.RequestSave -= DomainModelOnRequestSave;
        obj.ValueHasChanged -= DomainModelOnValueHasChanged;
        // First throws if the sender is not in the list, so the mapping must still be present
        // here.
        var vm = AnimeMappings.First(x => x.DomainAnimeMapping == obj);
        _ = AnimeMappings.Remove(vm);
        SetCollectionHasChanges(true);
        var newCount = AnimeMappings.Where(x => x.DomainAnimeMapping.EditState == EditState.New).Count();
        var deleteCount = AnimeMappings.Where(x => x.DomainAnimeMapping.EditState == EditState.Delete).Count();
        // In effect, save becomes enabled when no remaining mapping is New, or when the list is
        // empty.
        if ((newCount == 0 && deleteCount >= 0) || AnimeMappings.Count == 0)
            SaveButtonEnabled = true;
        // Removing an unsaved New mapping can bring the list back to its stored state. For
        // example, an anime has 2 stored mappings, the user adds one and then removes it: count is
        // 2 again and every entry is Save or Edit, so there are no changes.
        if (obj.IsNew)
        {
            if (AnimeMappings.All(x => x.DomainAnimeMapping.EditState is EditState.Save or EditState.Edit))
                if (AnimeMappings.Count == _focusedAnime?.Mappings.Count)
                    CollectionHasChanges = false;
        }

        // Any removal disables auto-mapping until the mappings are reloaded.
        AutoMapEnabled = false;
    }

    private void DomainModelOnRequestSave(object? sender, EventArgs e)
    {
        // Save is enabled only when every mapping is Save, Delete or Edit. A single New mapping
        // keeps it disabled.
        SaveButtonEnabled = AnimeMappings.All(x =>
            x.DomainAnimeMapping.EditState is EditState.Save or EditState.Delete or EditState.Edit);
    }

    private void DomainModelOnValueHasChanged(object? sender, EventArgs e)
    {
        CollectionHasChanges = true;
    }

    private async void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        if (e.FocusType != DataTypes.Anime)
            return;
        await GetFocusedAnimeAsync(e.Id).ConfigureAwait(false);
    }

    #endregion

    #region Private Methods

    /// <summary>
    ///     Lists the mapping, hooked so its edits reach this context and its AniDB title can be looked up
    /// </summary>
    /// <param name="mapping">The mapping to list</param>
    private void AddMapping(AnimeMappingDisplayModel mapping)
    {
        AnimeMappings.Add(mapping);
        mapping.DomainAnimeMapping.RemoveFromCollectionEvent += DomainModelOnRemoveFromCollectionEvent;
        mapping.DomainAnimeMapping.RequestSave += DomainModelOnRequestSave;
        mapping.DomainAnimeMapping.ValueHasChanged += DomainModelOnValueHasChanged;
        mapping.DomainAnimeMapping.SetTitleLookup(async anidbId =>
            mapping.DisplayTitle = await _repositoryManager.RetrieveAnidbTitleForIdAsync(anidbId).ConfigureAwait(true));
    }

    /// <summary>
    ///     Called from initialization and when new anime is selected, will attempt to retrieve anime and setup anime mappings
    /// </summary>
    /// <param name="focusedId">The id of the anime to receive</param>
    private async Task GetFocusedAnimeAsync(int focusedId)
    {
        var focusedAnime = await _globalCache.RetrieveEntryItemAsync(focusedId).ConfigureAwait(false);
        // The field is replaced even when the lookup returns null, which empties the list below.
        _focusedAnime = focusedAnime;
        if (_focusedAnime is not null)
            SetupMappings(_focusedAnime);
        else
            _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() => AnimeMappings.Clear(UnhookAction));
        ButtonsEnabled = _focusedAnime is not null;
        CollectionHasChanges = false;
    }

    /// <summary>
    ///     Raises the property changed event through the notification interceptor
    /// </summary>
    /// <param name="propertyName">Name of the property that changed</param>
    private void OnPropertyChanged(string propertyName)
    {
        PropertyChangedNotificationInterceptor.Intercept(this,
            () => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)),
            propertyName);
    }

    /// <summary>
    ///     Method to handle the collection state
    /// </summary>
    /// <param name="newState">The new state to apply</param>
    private void SetCollectionHasChanges(bool newState)
    {
        // When both the list and the stored mappings are empty, nothing differs, so the flag is
        // forced false regardless of newState.
        if (AnimeMappings.Count == 0)
            if (_focusedAnime?.Mappings.Count == 0)
            {
                CollectionHasChanges = false;
                return;
            }

        CollectionHasChanges = newState;
    }

    /// <summary>
    ///     Sets up the mapping display models for the given anime
    /// </summary>
    /// <param name="anime">The anime to map</param>
    private void SetupMappings(AnimeDisplayModel anime)
    {
        // On the UI thread this runs inline; from another thread it is queued, so AnimeMappings is
        // not yet repopulated when this method returns.
        _dispatcherQueueHelper.ExecuteOnDispatcherQueue(() =>
        {
            AnimeMappings.Clear(UnhookAction);
            // The anime's mappings are display models already; each is hooked so its edits reach this context.
            anime.Mappings.ForEach(AddMapping);
            // Auto-mapping is allowed only when no mapping is UserCreated. An empty list counts
            // as allowed because All is true on no items.
            AutoMapEnabled =
                AnimeMappings.Select(x => x.DomainAnimeMapping).All(x => x.MappingType != MappingTypes.UserCreated);
        });
    }

    /// <summary>
    ///     Action used for unhooking from events
    /// </summary>
    /// <param name="obj">The observable collection to handle</param>
    private void UnhookAction(ObservableCollection<AnimeMappingDisplayModel> obj)
    {
        var models = obj.Select(x => x.DomainAnimeMapping);
        foreach (var model in models)
        {
            model.RemoveFromCollectionEvent -= DomainModelOnRemoveFromCollectionEvent;
            model.RequestSave -= DomainModelOnRequestSave;
            model.ValueHasChanged -= DomainModelOnValueHasChanged;
        }
    }

    #endregion
}
