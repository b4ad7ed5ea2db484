namespace NorveRix.Models.Enumerations;

/// <summary>
///     The bus a drive is attached through.
/// </summary>
public enum DriveBus
{
    Unknown,
    SCSI,
    Ata,
    Ata1,
    Ssa,
    FibreChannel,
    Usb,
    RaidController,
    Sas,
    Sata,
    Sd,
    Mmc,
    VirtualHardwareAcceleration,
    FileBackedVirtualDrive,
    Spaces,
    StorageSpacesDirect,
    Nvme,
    Scm,
    Ieee1394
}
