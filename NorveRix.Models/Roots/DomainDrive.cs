using NorveRix.Models.Enumerations;

namespace NorveRix.Models.Roots;

/// <summary>
///     A drive that holds storage roots.
/// </summary>
public sealed class DomainDrive
{
    public DriveBus BusType { get; set; }

    public char DriveLetter { get; set; }

    public int DriveTokens { get; set; }

    public Enumerations.DriveType DriveType { get; set; }

    public int Id { get; set; }

    public bool IsHighPerformance { get; set; }
}
