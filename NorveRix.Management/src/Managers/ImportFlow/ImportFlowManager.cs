using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.ImportFlow.Processors;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.ImportFlow;

/// <summary>
/// Takes each ticket through the steps set to Waiting on it, one processor at a time, in the order
/// of <see cref="FileProcessingStep" />. After every step it goes back to the first step still
/// Waiting, so a processor can arm an earlier step (the UDP step arms AVDump). A Failed or Feedback
/// result stops the ticket until it is added back to the flow.
/// </summary>
[AutomaticContainerRegistration(typeof(IImportFlowManager), ServiceReuse.Singleton)]
public sealed class ImportFlowManager : IImportFlowManager
{
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly ILogger _logger;
    private readonly IProcessingTicketFactory _processingTicketFactory;
    private readonly Dictionary<FileProcessingStep, ITicketProcessor> _processors;
    private readonly object _queueLock = new();
    private readonly IResourceTokenManager _resourceTokenManager;
    private readonly BlockingCollection<ProcessingTicket> _ticketsToProcess = [];
    private int _queueProcessingStarted;

    public ImportFlowManager(ILogger logger, ITicketProcessor[] ticketProcessors,
        IProcessingTicketFactory processingTicketFactory, IResourceTokenManager resourceTokenManager,
        DispatcherQueueHelper dispatcherQueueHelper)
    {
        _logger = logger.ForContext<ImportFlowManager>();
        _processingTicketFactory = processingTicketFactory;
        _resourceTokenManager = resourceTokenManager;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        _processors = ticketProcessors.ToDictionary(x => x.ProcessorStep);
        ProcessingItems = [];
        SelectedItems = [];
    }

    public event EventHandler<KeyValuePair<FileProcessingStep, ProcessingStepStatus>>? ProcessingStepStatusChanged;
    public event EventHandler<KeyValuePair<FileProcessingStep, ProcessingStepStatus>>? SelectedProcessingStepStatusChanged;

    public ObservableCollection<ProcessingTicket> ProcessingItems { get; }
    public ObservableCollection<ProcessingTicket> SelectedItems { get; }

    /// <summary>
    /// The result tells whether the ticket was accepted into the queue, not how it was processed. A
    /// path a live ticket works on (its source, renamed source or target) is refused, and so is the
    /// root watchers' report of a rename or move a ticket made, whenever it comes.
    /// </summary>
    public Task<bool> AddFileForProcessingAsync(string filePath, FileOperation fileOperation)
    {
        try
        {
            if (ExecuteLockedQuery(x => x.Any(z => z.TakeWatcherReport(filePath) || IsLive(z) && IsWorkedOn(z, filePath))))
            {
                _logger.Debug("{FilePath} is worked on by a ticket - {FileOperation} is not queued", filePath, fileOperation);
                return Task.FromResult(false);
            }

            var ticket = _processingTicketFactory.CreateProcessingTicket(filePath, fileOperation);
            // The lock is taken on the UI thread, so a UI reader holding it never waits on a
            // worker that waits on the UI thread.
            _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
            {
                lock (_queueLock)
                {
                    ProcessingItems.Add(ticket);
                }
            });

            _ticketsToProcess.Add(ticket);
            return Task.FromResult(true);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while adding {FilePath} for {FileOperation}", filePath, fileOperation);
            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// Processing resumes at the first step of the ticket that is Waiting.
    /// </summary>
    public void AddTicketBackToFlow(ProcessingTicket ticket)
    {
        _ticketsToProcess.Add(ticket);
    }

    public T ExecuteLockedQuery<T>(Func<ObservableCollection<ProcessingTicket>, T> func)
    {
        lock (_queueLock)
        {
            return func(ProcessingItems);
        }
    }

    /// <summary>
    /// A ticket counts under the status of the step it is at or last finished.
    /// </summary>
    public Dictionary<ProcessingStepStatus, int> GetStepCounts()
    {
        return ExecuteLockedQuery(x => x.GroupBy(z => z.Steps.CurrentStepStatus)
            .ToDictionary(z => z.Key, z => z.Count()));
    }

    /// <summary>
    /// The root lookup is handed to the ticket factory and to the processors that ask for it.
    /// </summary>
    public void InjectMethods(Func<string, DomainStorageRoot?> getRootForPath)
    {
        _processingTicketFactory.InjectMethods(getRootForPath);

        foreach (var processor in _processors.Values)
        {
            switch (processor)
            {
                case FingerprintProcessor fingerprintProcessor:
                    fingerprintProcessor.InjectMethods(getRootForPath);
                    break;
                case DuplicateCheckProcessor duplicateCheckProcessor:
                    duplicateCheckProcessor.InjectMethods(getRootForPath);
                    break;
                case CopyProcessor copyProcessor:
                    copyProcessor.InjectMethods(getRootForPath);
                    break;
            }
        }
    }

    /// <summary>
    /// Only the first call starts the queue; later calls do nothing.
    /// </summary>
    public void StartQueueProcessing(TimeSpan startupDelay)
    {
        if (Interlocked.Exchange(ref _queueProcessingStarted, 1) == 1)
        {
            return;
        }

        Task.Run(async () =>
        {
            await Task.Delay(startupDelay).ConfigureAwait(false);
            ProcessQueue();
        });
    }

    /// <summary>
    /// A generic token is taken before a ticket starts, so at most as many tickets run at once as
    /// there are generic tokens.
    /// </summary>
    private void ProcessQueue()
    {
        _logger.Information("Import flow queue processing started");
        foreach (var ticket in _ticketsToProcess.GetConsumingEnumerable())
        {
            ticket.PrimaryToken = _resourceTokenManager.GetGenericToken(nameof(ImportFlowManager), CancellationToken.None);
            Task.Run(() => ProcessTicketAsync(ticket));
        }
    }

    /// <summary>
    /// A ticket on a root also holds a token of the root's drive while it runs, so work on one
    /// drive is limited to the drive's tokens.
    /// </summary>
    private async Task ProcessTicketAsync(ProcessingTicket ticket)
    {
        try
        {
            if (ticket.Root?.Drive is { } drive)
            {
                ticket.SecondaryToken = _resourceTokenManager.GetDriveToken(nameof(ImportFlowManager),
                    drive.DriveLetter, CancellationToken.None);
            }

            await ProcessStepsAsync(ticket).ConfigureAwait(false);

            if (ticket.Payload is RootScanPayload rootScanPayload && ticket.Steps.RootScan == ProcessingStepStatus.Success)
            {
                await QueueRootScanResultsAsync(ticket, rootScanPayload).ConfigureAwait(false);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while processing the ticket for {FilePath}", ticket.FilePath);
        }
        finally
        {
            ReturnTokens(ticket);
        }
    }

    private async Task ProcessStepsAsync(ProcessingTicket ticket)
    {
        // A step that asks to wait a second time in one run would go round again without end, so
        // the ticket stops there instead and waits to be added back to the flow.
        var waitingRequested = new HashSet<FileProcessingStep>();

        while (ticket.CanProcess)
        {
            var steps = Enum.GetValues<FileProcessingStep>()
                .Where(x => ticket.Steps.GetStatus(x) == ProcessingStepStatus.Waiting)
                .ToList();
            if (steps.Count == 0)
            {
                _logger.Verbose("Import flow completed for {FilePath}", ticket.FilePath);
                return;
            }

            var step = steps[0];
            if (!_processors.TryGetValue(step, out var processor))
            {
                ticket.Log.AddEntry(OperationState.Error, step, "No processor handles this step");
                SetStepStatus(ticket, step, ProcessingStepStatus.Failed);
                return;
            }

            SetStepStatus(ticket, step, ProcessingStepStatus.InProgress);
            ProcessingStepStatus result;
            try
            {
                result = await processor.ProcessStepAsync(ticket).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Step {Step} failed for {FilePath}", step, ticket.FilePath);
                ticket.Log.AddEntry(OperationState.Error, step, e.Message);
                result = ProcessingStepStatus.Failed;
            }

            SetStepStatus(ticket, step, result);

            switch (result)
            {
                case ProcessingStepStatus.Failed:
                case ProcessingStepStatus.Feedback:
                    _logger.Verbose("Import flow stopped at {Step} with {Status} for {FilePath}", step, result,
                        ticket.FilePath);
                    return;
                case ProcessingStepStatus.Waiting when !waitingRequested.Add(step):
                    ticket.Log.AddEntry(OperationState.Warning, step, "Step is waiting - Add the file back to the flow to retry");
                    return;
            }
        }
    }

    /// <summary>
    /// What a root scan found is queued as tickets of its own.
    /// </summary>
    private async Task QueueRootScanResultsAsync(ProcessingTicket ticket, RootScanPayload payload)
    {
        foreach (var file in payload.FilesToAdd)
        {
            await AddFileForProcessingAsync(file, FileOperation.Import).ConfigureAwait(false);
        }

        foreach (var file in payload.FilesToRename)
        {
            await AddFileForProcessingAsync(file, FileOperation.Update).ConfigureAwait(false);
        }

        foreach (var file in payload.FilesToRemove)
        {
            await AddFileForProcessingAsync(file, FileOperation.Delete).ConfigureAwait(false);
        }

        foreach (var file in payload.FilesToBlacklist)
        {
            await AddFileForProcessingAsync(file, FileOperation.Blacklist).ConfigureAwait(false);
        }

        ticket.Log.AddEntry(OperationState.Ok, FileProcessingStep.RootScan,
            $"Queued {payload.FilesToAdd.Count} new, {payload.FilesToRename.Count} renamed, {payload.FilesToRemove.Count} removed and {payload.FilesToBlacklist.Count} blacklisted files");
    }

    /// <summary>
    /// A ticket is live until it has no step left to run or stopped at a Failed or Feedback step.
    /// </summary>
    private static bool IsLive(ProcessingTicket ticket)
    {
        return ticket.Steps.CurrentStepStatus is not (ProcessingStepStatus.Failed or ProcessingStepStatus.Feedback) &&
               Enum.GetValues<FileProcessingStep>().Any(x =>
                   ticket.Steps.GetStatus(x) is ProcessingStepStatus.Waiting or ProcessingStepStatus.InProgress);
    }

    private static bool IsWorkedOn(ProcessingTicket ticket, string filePath)
    {
        return ticket.FilePath == filePath || ticket.Payload is IFileAddPayload payload &&
            (payload.SourceFilePath == filePath || payload.TargetDetails is { WasRenamed: true } target && target.GetTargetPath() == filePath);
    }

    private void ReturnTokens(ProcessingTicket ticket)
    {
        if (ticket.SecondaryToken is not null)
        {
            _resourceTokenManager.ReturnToken(ticket.SecondaryToken);
            ticket.SecondaryToken = null;
        }

        if (ticket.PrimaryToken is not null)
        {
            _resourceTokenManager.ReturnToken(ticket.PrimaryToken);
            ticket.PrimaryToken = null;
        }
    }

    private void SetStepStatus(ProcessingTicket ticket, FileProcessingStep step, ProcessingStepStatus status)
    {
        ticket.SetStepStatus(step, status);

        var change = new KeyValuePair<FileProcessingStep, ProcessingStepStatus>(step, status);
        ProcessingStepStatusChanged?.Invoke(this, change);

        if (SelectedItems.Contains(ticket))
        {
            SelectedProcessingStepStatusChanged?.Invoke(this, change);
        }
    }
}
