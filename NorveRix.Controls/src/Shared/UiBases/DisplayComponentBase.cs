using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.Shared.UiBases;

/// <summary>
/// Base of every pane the pane host shows: the pane's identity, title and start-up flags.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class DisplayComponentBase : UserControl, INotifyPropertyChanged, IAsyncDisposable
{
    protected DisplayComponentBase(string contentId, string title)
    {
        ContentId = Guid.Parse(contentId);
        Title = title;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The pane's fixed identity, shared with its DisplayComponent attribute.
    /// </summary>
    public Guid ContentId { get; }

    /// <summary>
    /// The identity of this open instance of the pane.
    /// </summary>
    public Guid InstanceId { get; set; } = Guid.NewGuid();

    public bool ShowResizeHandle { get; set; }

    public bool StartupLoad { get; set; }

    public string Title
    {
        get;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal))
            {
                return;
            }

            field = value;
            OnPropertyChanged();
        }
    }

    public virtual ValueTask DisposeAsync()
    {
        GC.SuppressFinalize(this);
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Called by the pane host once the pane is placed.
    /// </summary>
    public virtual Task InitAsync() => Task.CompletedTask;

    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
