using System;

namespace NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;

public sealed class ProgressFeedback : FeedbackBase
{
	private readonly object _padlock = new object();
	
	/// <summary>
	/// BaseTooltip and Tooltip both start as the given tooltip, and ProgressText starts empty.
	/// </summary>
	public ProgressFeedback(bool isIndeterminate, string header, string tooltip, string? icon)
	{
		IsIndeterminate = isIndeterminate;
		BaseTooltip = tooltip;
		Tooltip = tooltip;
		Header = header;
		Icon = icon;
		ProgressText = string.Empty;
	}
	
	/// <summary>
	/// Whether or not the bar should have progress text
	/// </summary>
	public bool HasProgressText => !IsIndeterminate; 
    
	/// <summary>
	/// Whether or not the feedback should be indeterminate or have completed items of total
	/// </summary>
	public bool IsIndeterminate { get; }
	
	/// <summary>
	/// The number of items processed so far
	/// </summary>
	public int ItemsProcessed { get; private set; }
	
	/// <summary>
	/// The progress percentage rounded to two decimals
	/// </summary>
	public double ProgressPercentage { get; private set; }
	
	/// <summary>
	/// The progress text formatted as x of y (z%)
	/// </summary>
	public string? ProgressText { get; private set; }
    
	/// <summary>
	/// Total items to process
	/// </summary>
	public int TotalItems { get; init; }
	
	/// <summary>
	/// Updates the remaining properties with values from a starting point
	/// </summary>
	/// <param name="itemsProcessed">The current processed value to update with</param>
    public void UpdateProcessedItems(int itemsProcessed)
    {
	    // Serialises concurrent updates so the count, percentage and text are written together.
	    lock (_padlock)
	    {
		    // A lower value is ignored, so progress never moves backwards. An equal value still
		    // recalculates.
		    if (itemsProcessed < ItemsProcessed) return;
		    
		    ItemsProcessed = itemsProcessed;

		    if (IsIndeterminate) return;

		    // For example, 25 of 200 gives 12.5, shown as "Progress: 25 of 200 (12.5%)".
		    ProgressPercentage = Math.Round((double)ItemsProcessed / TotalItems * 100, 2);
		    ProgressText = $"Progress: {ItemsProcessed} of {TotalItems} ({ProgressPercentage}%)";
	    }
    }
}
