// Stand-in for VaraniumSharp's ReconfigurableSettingBase (VaraniumSharp is not served here).
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Serilog;

namespace VaraniumSharp.Configuration;

/// <summary>
///     Settings a user edits and then saves or cancels. <see cref="UnsavedChanges" /> is set by a property change
///     reported through <see cref="OnPropertyFired" /> outside a load, and cleared by a load or a successful save.
/// </summary>
public abstract class ReconfigurableSettingBase : INotifyPropertyChanged
{
    private int _loads;

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool UnsavedChanges
    {
        get;
        private set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     Drops the changes by loading the stored settings again; a failed load is logged.
    /// </summary>
    public void CancelChanges() =>
        LoadSettingsAsync().ContinueWith(
            x => Log.ForContext(GetType()).Error(x.Exception, "Reloading the settings failed"),
            TaskContinuationOptions.OnlyOnFaulted);

    public async Task LoadSettingsAsync()
    {
        Interlocked.Increment(ref _loads);
        try
        {
            await ExecuteDataLoadAsync().ConfigureAwait(false);
            UnsavedChanges = false;
        }
        finally
        {
            Interlocked.Decrement(ref _loads);
        }
    }

    public async Task PersistSettingsAsync()
    {
        if (await ExecuteDataPersistanceAsync().ConfigureAwait(false))
        {
            UnsavedChanges = false;
        }
    }

    protected abstract Task ExecuteDataLoadAsync();

    /// <summary>
    ///     Writes the settings; true when they were saved.
    /// </summary>
    protected abstract Task<bool> ExecuteDataPersistanceAsync();

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    ///     Reports the property's change; outside a load, the settings now differ from the stored ones.
    /// </summary>
    protected void OnPropertyFired([CallerMemberName] string propertyName = "")
    {
        OnPropertyChanged(propertyName);
        if (Volatile.Read(ref _loads) == 0)
        {
            UnsavedChanges = true;
        }
    }
}
