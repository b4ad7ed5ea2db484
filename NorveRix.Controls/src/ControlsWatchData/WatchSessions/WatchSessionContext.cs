/*
 * Keeps a watch-session display model in step with whichever anime is focused, and lets the user
 * select and rename its sessions. The constructor starts one load and subscribes to focus changes.
 * Each anime focus change reloads the model under a one-slot semaphore, tells the cache the
 * previous entry is no longer used, and moves the rename handler to the new model. Selecting a
 * session pushes it to the focus manager as a watch-session focus. After each load, the matching
 * focused session is selected again.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using NorveRix.Controls.Interfaces.Context;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;
using NorveRix.Models.User.WatchHistory;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
namespace NorveRix.Controls.ControlsWatchData.WatchSessions;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(WatchSessionContext))]
public sealed class WatchSessionContext : INotifyPropertyChanged, IDisposableContext, IAsyncDisposable
{
    private WatchSessionDisplayModel? _displayModel;
    
    /// <summary>
    /// A count of one lets only one load run at a time, so overlapping loads cannot interleave the
    /// swap of DisplayModel and its handler subscriptions.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
    private readonly IDialogs _dialogs;
    private readonly IFocusManager _focusManager;
    private readonly ILogger _logger;
    private readonly IWatchSessionCache _watchSessionCache;
    private readonly XamlRootHelper _xamlRootHelper;
    private UserWatchSessionModel? _selectedSession;

    public WatchSessionContext(IWatchSessionCache watchSessionCache, IFocusManager focusManager, IDialogs dialogs,
        XamlRootHelper xamlRootHelper,
        ILogger logger)
    {
        _watchSessionCache = watchSessionCache;
        _focusManager = focusManager;
        _dialogs = dialogs;
        _xamlRootHelper = xamlRootHelper;
        _logger = logger.ForContext<WatchSessionContext>();
        // This call is not awaited, so the constructor returns before the model has loaded.
        GetSessionForFocusedAnimeAsync();
        _focusManager.FocusItemChanged += FocusManagerOnFocusItemChanged;
    }

    public WatchSessionDisplayModel? DisplayModel { get => _displayModel; private set { if (Equals(_displayModel, value)) return; _displayModel = value; OnPropertyChanged(); } }
    public UserWatchSessionModel? SelectedSession { get => _selectedSession;
        set
        {
            if (Equals(_selectedSession, value)) return;
            _selectedSession = value;
            OnPropertyChanged();
            
            // Setting the selection to null leaves the focus manager untouched.
            if (value is not null)
                _focusManager.SetFocusAsync(value.Id, DataTypes.WatchSession, "WatchSessionContext");
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Unsubscribes and releases the current entry synchronously, then returns an already completed
    /// task.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        _focusManager.FocusItemChanged -= FocusManagerOnFocusItemChanged;
        if (DisplayModel is not null)
        {
            _watchSessionCache.EntryNoLongerUsed(DisplayModel.Id);
            DisplayModel.SessionRenameRequest -= ItemOnRenameRequested;
        }
        return ValueTask.CompletedTask;
    }

    #region

    private void FocusManagerOnFocusItemChanged(object? sender, FocusEntry e)
    {
        // Only anime focus changes trigger a reload. Watch-session focus changes, including those
        // made by SelectedSession, are ignored here, so selecting a session does not cause a
        // reload.
        if (e.FocusType == DataTypes.Anime)
            GetSessionForFocusedAnimeAsync();
    }
    private async Task GetSessionForFocusedAnimeAsync()
    {
        try
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            
            var focused = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime);
            if (focused is null) 
                return;
            
            // If the cache returns nothing, the method leaves early and the existing model and its
            // subscription stay in place.
            var model = await _watchSessionCache.RetrieveEntryItemAsync(focused.Id);
            if (model is null) return;
            // The old model is unhooked before it is replaced, so its rename requests no longer
            // reach this context.
            if (DisplayModel is not null)
            {
                _watchSessionCache.EntryNoLongerUsed(DisplayModel.Id);
                DisplayModel.SessionRenameRequest -= ItemOnRenameRequested;
            }
            DisplayModel = model;
            DisplayModel.SessionRenameRequest += ItemOnRenameRequested;
            
            // This restores the selection. For example, if watch session 7 is still focused and
            // the new model contains session 7, that session becomes SelectedSession.
            SetSessionFocus();
        }
        finally
        {
            _semaphore.Release();
        }
    }

    private async void ItemOnRenameRequested(object? sender, UserWatchSessionModel session)
    {
        if (_xamlRootHelper.XamlRoot is null)
        {
            _logger.Error("XamlRoot isn't set, cannot show dialog for rename");
            return;
        }
        // ConfigureAwait(true) lets the rename continue on the captured context after the dialog
        // closes.
        var dialog = await _dialogs.ShowTextInputDialogAsync("Rename Session", session.SessionName, _xamlRootHelper.XamlRoot).ConfigureAwait(true);
        // A cancelled or blank dialog result leaves the name unchanged.
        if (string.IsNullOrEmpty(dialog)) return;
        if (DisplayModel is not null)
        {
            // The session passed by the event is renamed, and then the whole current DisplayModel
            // is saved.
            session.SessionName = dialog;
            await _watchSessionCache.SaveReadmodelAsync(DisplayModel).ConfigureAwait(false);
        }
    }
    private void SetSessionFocus()
    {
        if (DisplayModel is null)
            return;
            var focused = _focusManager.GetCurrentlyFocusedEntry(DataTypes.WatchSession);
            if (focused is not null)
            {
                var session = DisplayModel.WatchSessions.FirstOrDefault(x => x.Id == focused.Id);
                // If no session matches, the previous selection is kept.
                if (session is not null)
                    SelectedSession = session;
            }
        }

    private void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        // The interceptor is given both the raise action and the property name.
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName);
    }

    private void RaisePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion


}
