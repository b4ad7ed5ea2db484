namespace NorveRix.Models.Roots;

/// <summary>
///     A drive that was attached to or removed from the computer.
/// </summary>
public sealed class UpdatedDrive
{
    public UpdatedDrive(char driveLetter, bool isAttached)
    {
        DriveLetter = driveLetter;
        IsAttached = isAttached;
    }

    public char DriveLetter { get; }

    public bool IsAttached { get; }
}
