using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Roots;

/// <summary>
///     A folder on a drive that the collection is kept in.
/// </summary>
public sealed class DomainStorageRoot : IDatabaseEntity
{
    /// <summary>
    ///     Cancelled when the root is disabled; work on the root stops when it is.
    /// </summary>
    public CancellationToken CancellationToken { get; set; }

    public string Directory { get; set; } = string.Empty;

    public DomainDrive? Drive { get; set; }

    public int DriveId { get; set; }

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsLocked { get; set; }

    public int RootOrder { get; set; }

    public RootType RootType { get; set; }

    /// <summary>
    ///     Set while a scan of the root runs.
    /// </summary>
    public bool ScanInProgress { get; set; }

    /// <summary>
    ///     What a running scan of the root is doing.
    /// </summary>
    public string ScanToolTip { get; set; } = string.Empty;

    /// <summary>
    ///     Whether the root can be reached now.
    /// </summary>
    public RootStatus Status { get; set; }
}
