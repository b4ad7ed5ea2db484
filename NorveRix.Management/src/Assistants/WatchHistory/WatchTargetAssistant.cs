/*
 * Reads and writes weekly watch targets through the watch target repository. GetTargetForDateAsync
 * returns the target covering a date, and stores a fresh entry starting at DateTime.MinValue when
 * none exists. UpdateCurrentWatchTargetAsync keys entries by the start of the current week. It
 * first closes an open entry from an earlier week, then either edits this week's entry or adds a
 * new one. It then raises WatchTargetChanged.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.DisplayModels;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.WatchHistory;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.WatchHistory;

/// <summary>
/// <see cref="WatchTargetAssistant"/>
/// </summary>
[AutomaticContainerRegistration(typeof(IWatchTargetAssistant), ServiceReuse.Singleton)]
public sealed class WatchTargetAssistant : IWatchTargetAssistant
{
    private readonly ILogger _logger;
    private readonly IRepositoryManager _repositoryManager;
    
    /// <summary>
    /// Fired when the watch target has been changed
    /// </summary>
    public event EventHandler? WatchTargetChanged;
    
    /// <summary>
    /// <see cref="WatchTargetAssistant"/> 
    /// </summary>
    public WatchTargetAssistant(IRepositoryManager repositoryManager, ILogger logger)
    {
        _repositoryManager = repositoryManager;
        _logger = logger;
    }

    /// <summary>
    /// <see cref="IWatchTargetAssistant.GetTargetForDateAsync"/>
    /// </summary>
    public async Task<WatchTargetDisplayModel> GetTargetForDateAsync(DateTime date)
    {
        var repo = _repositoryManager.RetrieveWatchTargetRepository();
        var result = await repo.GetWatchTargetForAWeekAsync(date).ConfigureAwait(false);
        if (result != null)
        {
            return new WatchTargetDisplayModel(result);
        }
        _logger.Warning("No existing watch target data could be found in the database, returning new target entry.");
        // A StartDate of DateTime.MinValue places the new entry before any date that can be asked
        // for.
        var newTargetModel = new NorveRix.Models.User.WatchHistory.UserWatchTargetModel
        {
            StartDate = DateTime.MinValue
        };
        var success = await repo.AddOrUpdateAsync(newTargetModel).ConfigureAwait(false);
        // If the save fails, an empty display model is returned instead of the unsaved entry.
        return success ? new WatchTargetDisplayModel(newTargetModel) : new WatchTargetDisplayModel();
    }

    /// <summary>
    /// Update the current watch target.
    /// Will start a new watch target date entry if the current week already has one.
    /// </summary>
    /// <param name="updatedWatchTarget">Converted results of the UI</param>
    public async Task UpdateCurrentWatchTargetAsync(WatchTargetDisplayModel updatedWatchTarget)
    {
        var startOfWeek = DateTime.Now.GetStartOfWeek();
        // One second before the week start, e.g. 00:00:00 on the first day gives 23:59:59 on the
        // day before.
        var endOfPreviousWeek = startOfWeek.AddSeconds(-1D);
        var repo = _repositoryManager.RetrieveWatchTargetRepository();
        var currentEntry = await repo.GetWatchTargetWithSpecificStartDateAsync(startOfWeek).ConfigureAwait(false);
        // An open-ended entry from an earlier week gets its end set to the previous week, so it
        // stops covering this week before this week's entry is written.
        if (currentEntry is { EndDate: var endDate } && endDate == DateTime.MaxValue && currentEntry.StartDate != startOfWeek)
        {
            currentEntry.EndDate = endOfPreviousWeek;
            await repo.AddOrUpdateAsync(currentEntry).ConfigureAwait(false);
        }
        // Only an entry starting exactly at startOfWeek is edited in place; any other case creates
        // a new entry.
        if(currentEntry is { StartDate: var startDate} && startDate == startOfWeek)
        {
            currentEntry.UpdateModel(updatedWatchTarget);
            await repo.AddOrUpdateAsync(currentEntry).ConfigureAwait(false);
        }
        else
        {
            // This sets the caller's display model, so the copied entry starts this week.
            updatedWatchTarget.StartDate = startOfWeek;
            var entry = new NorveRix.Models.User.WatchHistory.UserWatchTargetModel();
            entry.UpdateModel(updatedWatchTarget);
            await repo.AddOrUpdateAsync(entry).ConfigureAwait(false);
        }
        // Raised after the save in either branch.
        WatchTargetChanged?.Invoke(this, EventArgs.Empty);
    }
}
