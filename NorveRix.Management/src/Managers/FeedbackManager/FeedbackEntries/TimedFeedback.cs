/*
 * Feedback entry with a display message and a fixed display duration; the two constructors differ
 * only in taking the icon as a path string or as a FeedbackIcons value.
 */
using System;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;

public class TimedFeedback : FeedbackBase
{
    public TimedFeedback(string header, string tooltip, string? icon, string displayMessage, TimeSpan displayTime)
    {
        BaseTooltip = tooltip;
        Tooltip = tooltip;
        Header = header;
        Icon = icon;
        DisplayMessage = displayMessage;
        DisplayTime = displayTime;
    }
    
    public TimedFeedback(string header, string tooltip, FeedbackIcons? icon, string displayMessage, TimeSpan displayTime)
    {
        BaseTooltip = tooltip;
        Tooltip = tooltip;
        Header = header;
        IconEnum = icon;
        DisplayMessage = displayMessage;
        DisplayTime = displayTime;
    }
    
    public string DisplayMessage { get; set; }
    /// <summary>
    /// DisplayTime can only be set in a constructor, while DisplayMessage can still be changed
    /// later.
    /// </summary>
    public TimeSpan DisplayTime { get; }
}
