using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace NorveRix.Controls.Shared.UiBases;

/// <summary>
/// Base of the contexts panes bind to: change notification and the UI thread's queue.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class ContextBase : INotifyPropertyChanged
{
    protected ContextBase(DispatcherQueueHelper dispatcherQueueHelper)
    {
        DispatcherQueueHelper = dispatcherQueueHelper;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Runs work on the UI thread's queue.
    /// </summary>
    public DispatcherQueueHelper DispatcherQueueHelper { get; }

    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
