/*
 * Exposes counts of import processing tickets by status for binding, and passes grid selection
 * through to the import flow manager. The constructor takes an initial snapshot of the counts and
 * then subscribes to step status changes. Each change recomputes every count from the manager's
 * step counts, under a lock. Each count property raises change notification only when its value
 * differs. InitAsync hands the manager's processing items to the base shaping context, with
 * ProcessingTicket as the single entry in each of the three type lists.
 */
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Settings.Interfaces;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.ControlsFiles.ImportFlow;

[AutomaticContainerRegistration(typeof(ImportTicketViewerContext))]
[ExcludeFromCodeCoverage]
public sealed class ImportTicketViewerContext : FullShapingContextBase
{
    private readonly IImportFlowManager _importFlowManager;
    /// <summary>
    /// Serializes HandleItemCounts so that overlapping status-change events cannot interleave their
    /// writes to the seven counters.
    /// </summary>
    private readonly object _countLock = new();
    private int _totalItems;
    private int _runningItems;
    private int _waitingForFeedbackItems;
    private int _errorItems;
    private int _waitingItems;
    private int _flowCompletedItems;
    private int _wontProcessItems;

    #region ctor

    public ImportTicketViewerContext(DispatcherQueueHelper dispatcherQueueHelper, IImportFlowManager importFlowManager) : base(dispatcherQueueHelper)
    {
        _importFlowManager = importFlowManager;
        // Counts are filled before subscribing, so the properties reflect the manager's current
        // state even if no status change ever fires.
        HandleItemCounts();

        _importFlowManager.ProcessingStepStatusChanged += ImportFlowManagerOnProcessingStepStatusChanged;
    }

    #endregion

    #region props

    public int ErrorItems
    {
        get => _errorItems;
        private set
        {
            if (_errorItems == value)
                return;

            _errorItems = value;
            OnPropertyChanged();
        }
    }

    public int FlowCompletedItems
    {
        get => _flowCompletedItems;
        private set
        {
            if (_flowCompletedItems == value)
                return;

            _flowCompletedItems = value;
            OnPropertyChanged();
        }
    }

    public int RunningItems
    {
        get => _runningItems;
        private set
        {
            if (_runningItems == value)
                return;

            _runningItems = value;
            OnPropertyChanged();
        }
    }

    public int TotalItems
    {
        get => _totalItems;
        private set
        {
            if (_totalItems == value) 
                return;

            _totalItems = value;
            OnPropertyChanged();
        }
    }

    public int WaitingForFeedbackItems
    {
        get => _waitingForFeedbackItems;
        private set
        {
            if (_waitingForFeedbackItems == value)
                return;

            _waitingForFeedbackItems = value;
            OnPropertyChanged();
        }
    }

    public int WaitingItems
    {
        get => _waitingItems;
        private set
        {
            if (_waitingItems == value)
                return;

            _waitingItems = value;
            OnPropertyChanged();
        }
    }

    public int WontProcessItems
    {
        get => _wontProcessItems;
        private set
        {
            if (_wontProcessItems == value)
                return;

            _wontProcessItems = value;
            OnPropertyChanged();
        }
    }

    #endregion

    #region methodes

    public override async Task InitAsync(GridView sortingGrid)
    {
        await InitAsync(_importFlowManager.ProcessingItems, sortingGrid, [typeof(ProcessingTicket)], [typeof(ProcessingTicket)], [typeof(ProcessingTicket)]).ConfigureAwait(false);
    }

    /// <summary>
    /// Brings the manager's SelectedItems in line with the given list by diffing rather than
    /// clearing and rebuilding. Tickets only in selectedTickets are added, tickets only in
    /// SelectedItems are removed, and tickets in both are left alone. For example, current {A, B}
    /// and selected {B, C} adds C and removes A.
    /// </summary>
    public void SetSelectedItems(List<ProcessingTicket> selectedTickets)
    {
        // Both differences are materialized with ToList before any mutation, because Except is
        // lazy and would otherwise enumerate SelectedItems while it is being changed.
        var newItems = selectedTickets.Except(_importFlowManager.SelectedItems).ToList();
        var removedItems = _importFlowManager.SelectedItems.Except(selectedTickets).ToList();

        foreach (var newItem in newItems)
        {
            _importFlowManager.SelectedItems.Add(newItem);
        }

        foreach (var removedItem in removedItems)
        {
            _importFlowManager.SelectedItems.Remove(removedItem);
        }
    }

    private void HandleItemCounts()
    {
        lock (_countLock)
        {
            var counts = _importFlowManager.GetStepCounts();

            // The total sums every status in the dictionary, including any without a matching
            // property below. For counts {InProgress: 2, Failed: 1} it is 3, and statuses missing
            // from the dictionary read as 0.
            TotalItems = counts.Sum(x => x.Value);
            RunningItems = counts.GetValueOrDefault(ProcessingStepStatus.InProgress, 0);
            WaitingForFeedbackItems = counts.GetValueOrDefault(ProcessingStepStatus.Feedback, 0);
            ErrorItems = counts.GetValueOrDefault(ProcessingStepStatus.Failed, 0);
            WaitingItems = counts.GetValueOrDefault(ProcessingStepStatus.Waiting, 0);
            FlowCompletedItems = counts.GetValueOrDefault(ProcessingStepStatus.Success, 0);
            WontProcessItems = counts.GetValueOrDefault(ProcessingStepStatus.Skip, 0);
        }
    }

    #endregion

    #region eventhandling

    /// <summary>
    /// The event payload is ignored. Every change triggers a full recount instead of adjusting a
    /// single counter.
    /// </summary>
    private void ImportFlowManagerOnProcessingStepStatusChanged(object sender, KeyValuePair<FileProcessingStep, ProcessingStepStatus> e)
    {
        HandleItemCounts();
    }

    #endregion
}
