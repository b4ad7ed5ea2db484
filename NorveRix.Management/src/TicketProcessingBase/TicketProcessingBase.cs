/*
 * Numbers incoming tickets, shows them in an observable collection through the dispatcher queue,
 * and hands them to a blocking queue that one background loop, started in the constructor, drains
 * one ticket at a time. After each run the loop raises a completion event. A lock guards
 * numbering, counting and trimming, so that a new ticket and any trim it triggers happen together.
 * The trim flags come from stored settings when the object is built and are saved again whenever
 * either flag is set.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Shared;
using NorveRix.Models.SettingPersistence;
using Serilog;

namespace NorveRix.Management.TicketProcessingBase;

public abstract class TicketProcessingBase<T> : IAsyncDisposable where T : TicketBase
{
    /// <summary>
    /// Held across numbering, the count change and trimming in AddTicketAsync, and around each
    /// removal in ClearCompletedTickets.
    /// </summary>
    private readonly object _collectionLock = new();
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly ISettingManager _settingManager;
    private readonly string _settingName;
    /// <summary>
    /// Producer side is AddTicketToQueue and consumer side is ExecuteTicketsAsync, so tickets run
    /// in the order they were queued.
    /// </summary>
    private readonly BlockingCollection<T> _ticketsToProcess;
    protected readonly CancellationToken ProcessingCancellationToken;
    private int _maximumTickets = 100;
    /// <summary>
    /// Incremented before use, so the first ticket added is named "ST_2".
    /// </summary>
    private int _nextTicketNumber = 1;
    private int _ticketCount;
    private bool _trimFailedTickets;
    private bool _trimTickets;

    protected TicketProcessingBase(ILogger logger, ISettingManager settingManager, string settingName,
        DispatcherQueueHelper dispatcherQueueHelper)
    {
        _settingManager = settingManager;
        _settingName = settingName;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        Logger = logger;
        TicketCollection = [];
        _cancellationTokenSource = new CancellationTokenSource();
        ProcessingCancellationToken = _cancellationTokenSource.Token;
        _ticketsToProcess = [];
        LoadSettings();
        // Started last so the queue and settings already exist; the loop then blocks in Take until
        // a ticket arrives.
        Task.Run(ExecuteTicketsAsync);
    }

    protected ILogger Logger { get; }
    public T? SelectedItem { get; set; }

    public virtual ValueTask DisposeAsync()
    {
        _ticketsToProcess.Dispose();
        _cancellationTokenSource.Cancel();
        _cancellationTokenSource.Dispose();
        GC.SuppressFinalize(this);
        return ValueTask.CompletedTask;
    }

    public event EventHandler<int>? TicketCountUpdated;
    public event EventHandler<T>? TicketProcessingCompleted;
    public ObservableCollection<T> TicketCollection { get; }
    private int TicketCount
    {
        get => _ticketCount;
        // Raises TicketCountUpdated on every change, including from inside the lock and from the
        // dispatcher callback during trimming.
        set
        {
            _ticketCount = value;
            TicketCountUpdated?.Invoke(this, _ticketCount);
        }
    }

    public bool TrimFailedTickets
    {
        get => _trimFailedTickets;
        set
        {
            _trimFailedTickets = value;
            // Not awaited. The saved model leaves MaximumTickets at 0, and LoadSettings turns any
            // value not above 0 back into 100.
            SaveSettingsAsync();
        }
    }

    public bool TrimTickets
    {
        get => _trimTickets;
        set
        {
            _trimTickets = value;
            SaveSettingsAsync();
        }
    }

    public Task<bool> AddTicketAsync(T ticket)
    {
        try
        {
            lock (_collectionLock)
            {
                ++_nextTicketNumber;
                ticket.TicketId = $"ST_{_nextTicketNumber}";
                // Waits for the dispatcher, so the ticket is in TicketCollection before the count
                // changes and before trimming looks at the collection.
                _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
                {
                    TicketCollection.Add(ticket);
                });

                ++TicketCount;

                if (TrimTickets)
                    TrimTicketCollection();
            }

            AddTicketToQueue(ticket);
            // The caller gets the ticket's own processing task; if adding fails, the ticket is
            // failed and false is returned at once.
            return ticket.GetProcessingTask();
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occurred while trying to add ticket {TicketId} to the storage queue",
                ticket.TicketId);
            ticket.FailTicket("An error occurred while adding the ticket to the storage collection. See the log for more details");
        }

        return Task.FromResult(false);
    }

    public void ClearCompletedTickets()
    {
        try
        {
            // A snapshot taken with ToList, so removing tickets in the loop below does not change
            // the sequence being enumerated.
            var tickets = TicketCollection
                .Where(x => x.TicketStatus is TicketState.Completed or TicketState.Failed)
                .ToList();
            foreach (var ticket in tickets)
            {
                lock (_collectionLock)
                {
                    try
                    {
                        TicketCollection.Remove(ticket);
                        --TicketCount;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex,
                            "An error occurred while attempting to remove Ticket {TicketId} from the collection",
                            ticket.TicketId);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex,
                "An error occurred while retrieving tickets to remove from the storage collection");
        }
    }

    /// <summary>
    /// Virtual so a subclass can route or filter tickets before they reach the shared queue.
    /// </summary>
    protected virtual void AddTicketToQueue(T ticket)
    {
        _ticketsToProcess.Add(ticket, ProcessingCancellationToken);
    }

    private async Task ExecuteTicketsAsync()
    {
        while (!ProcessingCancellationToken.IsCancellationRequested)
        {
            var ticketToProcess = _ticketsToProcess.Take(ProcessingCancellationToken);
            try
            {
                // Awaited before the next Take, so at most one ticket runs at any time.
                await ticketToProcess.ExecuteAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while executing storage ticket {TicketId}",
                    ticketToProcess.TicketId);
                ticketToProcess.FailTicket("An error occurred while trying to store the ticket. See the log for more details");
            }
            finally
            {
                // Runs whether the ticket succeeded or failed, so subscribers hear about every
                // dequeued ticket.
                InvokeProcessingCompleted(ticketToProcess);
            }
        }
    }

    protected void InvokeProcessingCompleted(T processedTicket)
    {
        TicketProcessingCompleted?.Invoke(this, processedTicket);
    }

    private void LoadSettings()
    {
        var settings = _settingManager.LoadSettings<TicketProcessingSettings>(_settingName);
        // With no stored settings: trimming on, failed tickets kept, and a limit of 100; a null
        // settings object makes the lifted comparison false.
        _trimTickets = settings?.TrimTickets ?? true;
        _trimFailedTickets = settings?.TrimFailedTickets ?? false;
        _maximumTickets = settings?.MaximumTickets > 0 ? settings.MaximumTickets : 100;
    }

    private async Task SaveSettingsAsync()
    {
        var ticketSettings = new TicketProcessingSettings
        {
            TrimTickets = _trimTickets,
            TrimFailedTickets = _trimFailedTickets
        };

        var settingsModel = new DomainSettingModel(_settingName);
        settingsModel.SetValue(ticketSettings);

        await _settingManager.SaveSettingsAsync(settingsModel).ConfigureAwait(false);
    }

    private void TrimTicketCollection()
    {
        // Trimming starts only once the count reaches the maximum.
        if (TicketCount < _maximumTickets)
            return;

        var untrimmableCount = _trimFailedTickets
            ? TicketCollection.Count(x => x.TicketStatus is not (TicketState.Completed or TicketState.Failed))
            : TicketCollection.Count(x => x.TicketStatus != TicketState.Completed);

        // Counts the trimmable tickets above the limit, plus one to make room. For example, with a
        // limit of 100, a count of 120 and 10 untrimmable tickets, 120 - 10 - 100 + 1 = 11 of the
        // oldest trimmable tickets are removed.
        var ticketsToTrim = TicketCount - untrimmableCount - _maximumTickets + 1;
        if (ticketsToTrim <= 0)
            return;

        // Deferred query that runs only when the dispatcher callback enumerates it. OrderBy
        // buffers the source first, so the removals in the loop do not disturb the enumeration.
        var ticketToClear = TicketCollection
            .OrderBy(x => x.CreationTime)
            .AsQueryable();

        // Uses the same status rule as untrimmableCount, so the tickets taken are exactly those
        // the count treated as trimmable.
        ticketToClear = _trimFailedTickets 
            ? ticketToClear.Where(x => x.TicketStatus == TicketState.Completed || x.TicketStatus == TicketState.Failed)
            : ticketToClear.Where(x => x.TicketStatus == TicketState.Completed);

        ticketToClear = ticketToClear.Take(ticketsToTrim);

        _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
        {
            foreach (var ticket in ticketToClear)
            {
                TicketCollection.Remove(ticket);
                --TicketCount;
            }
        });
    }
}

/// <summary>
/// Shape stored under the setting name passed to the constructor. A MaximumTickets value of 0 or
/// less is replaced by 100 when loaded.
/// </summary>
public class TicketProcessingSettings
{
    public int MaximumTickets { get; init; }

    public bool TrimFailedTickets { get; init; }

    public bool TrimTickets { get; init; }
}
