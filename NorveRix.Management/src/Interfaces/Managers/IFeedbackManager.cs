/*
 * Declares creation and tracking of feedback entries of closeable, timed and progress kinds, all
 * derived from FeedbackBase. It keeps a list of current entries and raises events when one is
 * added or removed.
 */
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Interfaces.Managers;

public interface IFeedbackManager
{
    event EventHandler<FeedbackBase>? EntryAdded;
    event EventHandler<FeedbackBase>? EntryRemoved;

    List<FeedbackBase> FeedbackEntries { get; }

    CloseableFeedback CreateCloseableFeedbackEntry(string header, string tooltip, FeedbackIcons? icon, string message);

    /// <summary>
    /// An overload that takes the icon as a string instead of a nullable FeedbackIcons value.
    /// </summary>
    CloseableFeedback CreateCloseableFeedbackEntry(string header, string tooltip, string icon, string message);

    ProgressFeedback CreateIndeterminateProgressFeedbackEntry(string header, string tooltip, string icon);

    /// <summary>
    /// Takes totalItems, which the indeterminate variant lacks.
    /// </summary>
    ProgressFeedback CreateProgressFeedbackEntry(string header, string tooltip, string icon, int totalItems);

    TimedFeedback CreateTimedFeedbackEntry(string header, string tooltip, FeedbackIcons? icon, string message, TimeSpan displayTime);

    void RemoveEntry(FeedbackBase entryToRemove);
}
