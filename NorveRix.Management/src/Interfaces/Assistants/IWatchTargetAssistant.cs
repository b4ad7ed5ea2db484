/*
 * Gets the watch target for a date and updates the current one. WatchTargetChanged carries no
 * target data, so handlers must query for it.
 */
using System;
using System.Threading.Tasks;
using NorveRix.Models.DisplayModels;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IWatchTargetAssistant
{
    event EventHandler WatchTargetChanged;
    Task<WatchTargetDisplayModel> GetTargetForDateAsync(DateTime date);

    Task UpdateCurrentWatchTargetAsync(WatchTargetDisplayModel updatedWatchTarget);
}
