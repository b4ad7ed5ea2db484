using System.ComponentModel;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing.Components;
using NorveRix.Models.Roots;
using NorveRix.Models.Tokens;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.FileProcessing;

/// <summary>
///     One file operation going through the import flow: the file, what is done with it, the payload the steps
///     fill in, where each step stands and what the steps reported.
/// </summary>
public sealed class ProcessingTicket : INotifyPropertyChanged, ICacheEntry
{
    private static int _lastEntityId;

    /// <summary>
    ///     A number of the ticket's own for the views, given in the order the tickets are made.
    /// </summary>
    private readonly int _entityId = Interlocked.Increment(ref _lastEntityId);

    /// <summary>
    ///     The paths under which the root watchers are still to report the ticket's own renames and moves, once each.
    /// </summary>
    private readonly List<string> _expectedReports = [];

    public ProcessingTicket(string filePath, FileOperation operation, DomainStorageRoot? root, object payload)
    {
        FilePath = filePath;
        Operation = operation;
        Root = root;
        Payload = payload;
        Steps.PropertyChanged += (_, _) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NextStep)));
    }

    /// <summary>
    ///     Cleared while the ticket must not be processed.
    /// </summary>
    public bool CanProcess { get; set; } = true;

    public string FilePath { get; }

    public string Filename => Path.GetFileName(FilePath);

    public string Folder => Path.GetDirectoryName(FilePath) ?? string.Empty;

    public Guid Id { get; } = Guid.NewGuid();

    int IEntity.Id => _entityId;

    public TicketLog Log { get; } = new();

    /// <summary>
    ///     The first step, in flow order, that still waits to run; null when none does.
    /// </summary>
    public FileProcessingStep? NextStep => Enum.GetValues<FileProcessingStep>()
        .Where(x => Steps.GetStatus(x) == ProcessingStepStatus.Waiting)
        .Select(x => (FileProcessingStep?)x)
        .FirstOrDefault();

    public FileOperation Operation { get; }

    public object Payload { get; }

    public ResourceProcessingToken? PrimaryToken { get; set; }

    public TicketPriority Priority { get; set; }

    /// <summary>
    ///     Set while the ticket is highlighted in the views.
    /// </summary>
    public bool ProcessingHighlight { get; private set; }

    /// <summary>
    ///     The storage root the file is on; null for a path outside every root.
    /// </summary>
    public DomainStorageRoot? Root { get; }

    public ResourceProcessingToken? SecondaryToken { get; set; }

    public ProcessingSteps Steps { get; } = new();

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Called before the ticket renames or moves a file: a root that is online is watched, so its watcher will
    ///     report the change under <paramref name="path" />, however late.
    /// </summary>
    public void ExpectWatcherReport(string path, DomainStorageRoot? root)
    {
        if (root?.Status != RootStatus.Online)
        {
            return;
        }

        lock (_expectedReports)
        {
            _expectedReports.Add(path);
        }
    }

    /// <summary>
    ///     Takes a watcher's report of <paramref name="path" /> as the ticket's own; also releases a report that a
    ///     rename or move that failed will not bring.
    /// </summary>
    public bool TakeWatcherReport(string path)
    {
        lock (_expectedReports)
        {
            return _expectedReports.Remove(path);
        }
    }

    public void HighlightTicket(bool highlight)
    {
        ProcessingHighlight = highlight;
    }

    public void SetStepStatus(FileProcessingStep step, ProcessingStepStatus status)
    {
        Steps.SetStepStatus(step, status);
    }
}
