using System.ComponentModel;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;

public abstract class FeedbackBase : INotifyPropertyChanged
{
    /// <summary>
    /// Keeps the tooltip as first given, apart from Tooltip.
    /// </summary>
    protected string BaseTooltip;

    protected FeedbackBase()
    {
        // Both start empty so they are never null before a derived constructor assigns them.
        BaseTooltip = string.Empty;
        Tooltip = string.Empty;
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The header for the feedback entry
    /// </summary>
    public string? Header { get; protected init; }
    
    /// <summary>
    /// The path for the icon for the feedback entry
    /// </summary>
    public string? Icon { get; protected init; }
    
    /// <summary>
    /// The enum for the icon to use
    /// </summary>
    public FeedbackIcons? IconEnum { get; protected init; }
    
    /// <summary>
    /// The tooltip to display for the feedback entry
    /// </summary>
    public string? Tooltip { get; protected init; }
    
    /// <summary>
    /// Triggers the PropertyChanged event and calls the event interceptor
    /// </summary>
    /// <param name="propertyName">The name of the property that changed</param>
    protected void OnPropertyChanged(string? propertyName)
    {
	    void InvokeAction() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	    
	    // The event is not raised here directly; the invoke action is handed to the interceptor
	    // together with the property name.
	    PropertyChangedNotificationInterceptor.Intercept(this, InvokeAction, propertyName!);
    }
}
