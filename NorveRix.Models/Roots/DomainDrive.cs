using System.ComponentModel;
using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Roots;

/// <summary>
///     A drive that holds storage roots.
/// </summary>
public sealed class DomainDrive : INotifyPropertyChanged
{
    public DriveBus BusType { get; set; }

    public char DriveLetter { get; set; }

    public int DriveTokens { get; set; }

    /// <summary>
    ///     Error while the drive's bus and type could not be read, Empty while it has no tokens to work with.
    /// </summary>
    public DriveStatus DriveStatus => BusType == DriveBus.Unknown && DriveType == Enumerations.DriveType.Unknown
        ? DriveStatus.Error
        : DriveTokens == 0
            ? DriveStatus.Empty
            : DriveStatus.Ready;

    public Enumerations.DriveType DriveType { get; set; }

    public int Id { get; set; }

    public bool IsHighPerformance { get; set; }

    public event PropertyChangedEventHandler? PropertyChanged;
}
