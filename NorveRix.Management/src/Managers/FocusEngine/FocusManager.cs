/*
 * Keeps a bounded, oldest-to-newest history of focus requests, each pairing an id with a data
 * type, and reports the newest entry for a type. One semaphore guards the queue and the last entry
 * across lookup, setting and resizing. When the performance level changes, the queue is rebuilt to
 * keep only the newest entries that fit the new history size.
 */
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FocusEngine;
using NorveRix.Settings.Interfaces.Performance;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.FocusEngine;

[AutomaticContainerRegistration(typeof(IFocusManager), ServiceReuse.Singleton)]
public sealed class FocusManager : IFocusManager
{
    private readonly IPerformanceManager _performanceManager;
    /// <summary>
    /// An initial count of one makes this a mutex. It is not reentrant, so code holding it must not
    /// call another locking member.
    /// </summary>
    private readonly SemaphoreSlim _focusLock = new(1);
    private Queue<FocusEntry> _focusEntries;
    /// <summary>
    /// Lets a repeat of the previous request be ignored. It is kept when the queue is rebuilt.
    /// </summary>
    private FocusEntry? _lastEntry;

    public FocusManager(IPerformanceManager performanceManager)
    {
        _performanceManager = performanceManager;
        _focusEntries = new Queue<FocusEntry>(performanceManager.FocusHistorySize);
        performanceManager.PerformanceLevelChanged += PerformanceManagerOnPerformanceLevelChanged;
    }

    /// <summary>
    /// Rised when the IFocusManager accepts a new <see cref="FocusEntry"/>.
    /// </summary>
    public event EventHandler<FocusEntry>? FocusItemChanged;

    public FocusEntry? GetCurrentlyFocusedEntry(DataTypes dataType)
    {
        try
        {
            _focusLock.Wait();
            // Entries are queued in arrival order, so the last match is the newest focus of that
            // type, or null if there is none.
            return _focusEntries.LastOrDefault(x => x.FocusType == dataType);
        }
        finally
        {
            _focusLock.Release();
        }
    }

    public async Task SetFocusAsync(int focusId, DataTypes dataType, string focusRequester)
    {
        FocusEntry e;
        try
        {
            await _focusLock.WaitAsync();
            // A repeated id and type raises no event. The finally block still releases the lock.
            if (_lastEntry is not null && _lastEntry.Id == focusId && _lastEntry.FocusType == dataType)
                return;
            e = new FocusEntry
            {
                Id = focusId,
                FocusType = dataType,
                FocusRequester = focusRequester,
                FocusTime = DateTime.Now
            };
            if (_focusEntries.Count == _performanceManager.FocusHistorySize)
            {
                _focusEntries.Dequeue();
            }

            _focusEntries.Enqueue(e);
            _lastEntry = e;
        }
        finally
        {
            _focusLock.Release();
        }

        // Raised outside the lock, so handlers can call back into this manager.
        FocusItemChanged?.Invoke(this, e);
    }

    private void PerformanceManagerOnPerformanceLevelChanged(object sender, EventArgs e)
    {
        try
        {
            _focusLock.Wait();
            var currentItems = _focusEntries.ToList();
            _focusEntries = new Queue<FocusEntry>(_performanceManager.FocusHistorySize);
            // Keeps the newest entries: with 10 items and a size of 4, Skip(6) leaves the last 4.
            // With fewer items than the size, the negative skip keeps them all.
            foreach (var item in currentItems.Skip(currentItems.Count - _performanceManager.FocusHistorySize)
                         .Take(_performanceManager.FocusHistorySize))
            {
                _focusEntries.Enqueue(item);
            }
        }
        finally
        {
            _focusLock.Release();
        }
    }
}
