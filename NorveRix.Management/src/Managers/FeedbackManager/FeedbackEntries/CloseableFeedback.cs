/*
 * Feedback entry that holds a display message and has no timer or progress; the two constructors
 * differ only in taking the icon as a path or as a FeedbackIcons value.
 */
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;

public class CloseableFeedback : FeedbackBase
{
    public CloseableFeedback(string header, string tooltip, string? icon, string displayMessage)
    {
        BaseTooltip = tooltip;
        Tooltip = tooltip;
        Header = header;
        Icon = icon;
        DisplayMessage = displayMessage;
    }
    
    public CloseableFeedback(string header, string tooltip, FeedbackIcons? icon, string displayMessage)
    {
        BaseTooltip = tooltip;
        Tooltip = tooltip;
        Header = header;
        // Only IconEnum is set here, so Icon stays null.
        IconEnum = icon;
        DisplayMessage = displayMessage;
    }
    
    public string DisplayMessage { get; set; }
}
