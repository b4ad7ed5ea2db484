/*
 * A persisted storage root row that maps onto DomainStorageRoot. The Drive navigation and the
 * Files list are not mapped. Only DriveId links the root to its drive.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Files;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Roots;

namespace NorveRix.Database.User.Roots;

public sealed class UserRootStorageModel : IStorageModel<DomainStorageRoot>
{
    public UserRootStorageModel()
    {
        Directory = string.Empty;
        Json = "{}";
    }

    public UserRootStorageModel(DomainStorageRoot root) : this()
    {
        Update(root);
    }

    public string Directory { get; set; }
    public UserDriveStorageModel? Drive { get; set; }
    public int DriveId { get; set; }
    public List<UserFileStorageModel> Files { get; set; } = null!;
    public int Id { get; set; }
    public DateTime? IsDeleted { get; set; }
    /// <summary>
    /// Get-only, so its value is the one set in the constructor; neither mapping method reads or
    /// writes it.
    /// </summary>
    public string Json { get; }
    public bool Locked { get; set; }
    public int RootOrder { get; set; }
    public RootType Type { get; set; }

    /// <summary>
    /// Locked maps to IsLocked and Type maps to RootType; the Drive and Files navigations are not
    /// part of the result.
    /// </summary>
    public DomainStorageRoot GetReadmodel()
    {
        return new DomainStorageRoot
        {
            Id = Id,
            Directory = Directory,
            IsLocked = Locked,
            RootOrder = RootOrder,
            RootType = Type,
            DriveId = DriveId,
            IsDeleted = IsDeleted
        };
    }

    public void Update(DomainStorageRoot root)
    {
        // Throws only when both Ids are nonzero and differ. Row 3 with root Id 0 passes; row 3
        // with root Id 8 throws.
        if (Id != 0 && root.Id != 0 && root.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update Root with Id {Id} from DomainRoot with Id {root.Id}");
        }

        // An incoming Id of 0 keeps the current Id, so row 3 stays 3.
        Id = root.Id != 0 ? root.Id : Id;
        Directory = root.Directory;
        DriveId = root.DriveId;
        Locked = root.IsLocked;
        RootOrder = root.RootOrder;
        Type = root.RootType;
        IsDeleted = root.IsDeleted;
    }
}
