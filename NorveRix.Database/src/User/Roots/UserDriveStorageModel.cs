/*
 * A persisted drive row that maps one-to-one onto DomainDrive. Update guards against mixing Ids
 * and copies every column. GetReadmodel rebuilds the domain object without the Roots collection.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Roots;

namespace NorveRix.Database.User.Roots;

public sealed class UserDriveStorageModel
{
    public UserDriveStorageModel()
    {
    }

    public UserDriveStorageModel(DomainDrive drive)
    {
        Update(drive);
    }

    public DriveBus BusType { get; set; }
    public char DriveLetter { get; set; }
    public int DriveTokens { get; set; }
    public NorveRix.Models.Enumerations.DriveType DriveType { get; set; }
    public bool HighPerformance { get; set; }
    public int Id { get; set; }
    public ICollection<UserRootStorageModel>? Roots { get; set; }

    /// <summary>
    /// The HighPerformance column becomes IsHighPerformance. The Roots navigation is not included.
    /// </summary>
    public DomainDrive GetReadmodel()
    {
        return new DomainDrive
        {
            Id = Id,
            DriveLetter = DriveLetter,
            DriveTokens = DriveTokens,
            DriveType = DriveType,
            BusType = BusType,
            IsHighPerformance = HighPerformance
        };
    }

    public void Update(DomainDrive drive)
    {
        // A nonzero drive Id must match this row unless the row is new; 0 keeps the row's Id.
        if (drive.Id != 0 && Id != 0 && drive.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update drive with Id {Id} from DomainDrive with Id {drive.Id}");
        }

        // Row 4 updated from a drive with Id 0 stays 4. A new row updated from a drive with Id 0
        // keeps Id 0.
        if (drive.Id != 0)
        {
            Id = drive.Id;
        }
        // The remaining fields are overwritten unconditionally, including when the incoming drive
        // had Id 0.
        DriveLetter = drive.DriveLetter;
        DriveTokens = drive.DriveTokens;
        DriveType = drive.DriveType;
        BusType = drive.BusType;
        HighPerformance = drive.IsHighPerformance;
    }
}
