/*
 * Creates closeable, progress and timed feedback entries and keeps them in one list in creation
 * order. It raises EntryAdded or EntryRemoved after each change so listeners can show or hide
 * entries. Every factory method builds the entry, passes it through AddEntryToCollection and
 * returns it, so the caller can update progress or remove the entry later through RemoveEntry.
 */
using System;
using System.Collections.Generic;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using NorveRix.Models.Enumerations;
using JetBrains.Annotations;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.FeedbackManager;

/// <inheritdoc />
[UsedImplicitly]
[AutomaticContainerRegistration(typeof(IFeedbackManager), ServiceReuse.Singleton)]
public sealed class FeedbackManager : IFeedbackManager
{
    public FeedbackManager()
    {
        // The list starts empty, and entries stay in it until RemoveEntry is called.
        FeedbackEntries = [];
    }
    
    /// <inheritdoc />
	public event EventHandler<FeedbackBase>? EntryAdded;

	/// <inheritdoc />
	public event EventHandler<FeedbackBase>? EntryRemoved;

	/// <inheritdoc />
	public List<FeedbackBase> FeedbackEntries { get; }
    
    /// <inheritdoc />
    public CloseableFeedback CreateCloseableFeedbackEntry(string header, string tooltip, FeedbackIcons? icon, string message)
    {
        var entry = new CloseableFeedback(header, tooltip, icon, message);
        AddEntryToCollection(entry);
        return entry;
    }
    
    /// <inheritdoc />
    public CloseableFeedback CreateCloseableFeedbackEntry(string header, string tooltip, string? icon, string message)
    {
        var entry = new CloseableFeedback(header, tooltip, icon, message);
        AddEntryToCollection(entry);
        return entry;
    }

    /// <inheritdoc />
    public ProgressFeedback CreateIndeterminateProgressFeedbackEntry(string header, string tooltip, string? icon)
    {
	    // An indeterminate entry leaves TotalItems at zero, so UpdateProcessedItems only records
	    // the count and computes no percentage or progress text.
	    var entry = new ProgressFeedback(true, header, tooltip, icon);
	    AddEntryToCollection(entry);
	    return entry;
	}
    
    /// <inheritdoc />
    public ProgressFeedback CreateProgressFeedbackEntry(string header, string tooltip, string icon, int totalItems)
    {
	    // TotalItems is init-only, so it has to be set in this initializer; for example, a total
	    // of 200 with 50 processed gives a progress of 25%.
	    var entry = new ProgressFeedback(false, header, tooltip, icon)
		    { TotalItems = totalItems };

	    AddEntryToCollection(entry);
	    return entry;
    }
    
    /// <inheritdoc />
    public TimedFeedback CreateTimedFeedbackEntry(string header, string tooltip, FeedbackIcons? icon, string message, TimeSpan displayTime)
    {
        var entry = new TimedFeedback(header, tooltip, icon, message, displayTime);
        AddEntryToCollection(entry);
        return entry;
    }

    /// <inheritdoc />
    public void RemoveEntry(FeedbackBase entryToRemove)
    {
        FeedbackEntries.Remove(entryToRemove);
        // The event is raised even when the entry was not in the list, because the result of
        // Remove is ignored.
        EntryRemoved?.Invoke(this, entryToRemove);
    }
    
    /// <summary>
    /// Adds the entry to the feedback entries collection and invokes the added event
    /// </summary>
    /// <param name="entryToAdd">The entry to add</param>
    private void AddEntryToCollection(FeedbackBase entryToAdd)
    {
    	// The entry is added before the event is raised, so handlers already see it in
    	// FeedbackEntries.
    	FeedbackEntries.Add(entryToAdd);
    	EntryAdded?.Invoke(this, entryToAdd);
    }
}
