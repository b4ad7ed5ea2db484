/*
 * Runs a user-data rebuild for the maintenance view, registered once in the container as a shared
 * singleton. RebuildUserDataAsync disables the button, flags progress and shows an indeterminate
 * feedback entry while the global cache rebuilds. It then removes the entry and restores both
 * flags, on success or failure. Property changes go through the same interceptor path as the
 * control.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Controls.Maintenance;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(UserDataMaintenanceContext), ServiceReuse.Singleton)]
public sealed class UserDataMaintenanceContext : INotifyPropertyChanged
{
    private bool _buttonEnabled;
    private bool _rebuildInProgress;
    private readonly IFeedbackManager _feedbackManager;

    public UserDataMaintenanceContext(IGlobalCache globalCache, IFeedbackManager feedbackManager)
    {
        _feedbackManager = feedbackManager;
        GlobalCache = globalCache;
        // Goes through the setter, so the button starts enabled before any rebuild has run.
        ButtonEnabled = true;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool ButtonEnabled
    {
        get => _buttonEnabled;
        // Private setters leave RebuildUserDataAsync as the only code that changes these flags.
        private set
        {
            if (_buttonEnabled == value) return;
            _buttonEnabled = value;
            OnPropertyChanged();
        }
    }
    public IGlobalCache GlobalCache { get; }
    public bool RebuildInProgress
    {
        get => _rebuildInProgress;
        private set
        {
            if (_rebuildInProgress == value) return;
            _rebuildInProgress = value;
            OnPropertyChanged();
        }
    }

    public async Task RebuildUserDataAsync()
    {
        try
        {
            // The button stays disabled until the outer finally re-enables it, so it can't be used
            // again while this rebuild is awaited.
            ButtonEnabled = false;
            RebuildInProgress = true;
            var feedback = _feedbackManager.CreateIndeterminateProgressFeedbackEntry("Rebuilding User Data", "User data rebuild in progress", Shared.ResourcePathBuilder.ResourceNames.Maintenance);
            try
            {
                // Because of ConfigureAwait(false), the code after this await, including these
                // setters and their PropertyChanged events, may run off the UI thread.
                await GlobalCache.RebuildUserDataAsync().ConfigureAwait(false);
            }
            finally
            {
                // The entry is removed even when the rebuild throws, and the exception still
                // reaches the caller after the flags are reset.
                _feedbackManager.RemoveEntry(feedback);
            }
        }
        finally
        {
            // Placed in the finally block so the button and animation are reset whether the rebuild
            // completes or throws.
            RebuildInProgress = false;
            ButtonEnabled = true;
        }
    }

    private void RaisePropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChangedNotificationInterceptor.Intercept(this, () => RaisePropertyChanged(propertyName), propertyName);
    }
}
