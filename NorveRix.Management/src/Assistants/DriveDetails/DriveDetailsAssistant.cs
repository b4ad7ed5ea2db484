using System.Diagnostics.CodeAnalysis;
using System.Management;
using NorveRix.Management.Interfaces.Assistants;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.DriveDetails;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IDriveDetailsAssistant), ServiceReuse.Singleton)]
[SuppressMessage("ReSharper", "LoopCanBeConvertedToQuery")]
public class DriveDetailsAssistant : IDriveDetailsAssistant
{
    /// <summary>
    /// Walks disks, then their partitions, then their logical disks to map a drive letter to a disk
    /// Index. The letter is compared as "X:" with case-sensitive Equals.
    /// </summary>
    public (Models.Enumerations.DriveBus, Models.Enumerations.DriveType) GetDriveType(char driveLetter)
    {
        // Have to go through Win32_DiskDrive because it's different IDs entirely
        var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
        var managementCollectionObjects = searcher.Get();

        foreach (ManagementBaseObject diskDrive in managementCollectionObjects)
        {
            var devicePropertyValue = diskDrive.Properties["DeviceID"].Value;
            // Index is the disk number that the storage namespace queries match on.
            var driveIndex = (uint)diskDrive.GetPropertyValue("Index");

            // Get partitions for the specified index
            var queryPartitions = "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + devicePropertyValue +
                                  "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition";
            var searcherPartitions = new ManagementObjectSearcher(queryPartitions);
            var managementPartitions = searcherPartitions.Get();
            foreach (ManagementBaseObject partition in managementPartitions)
            {
                // Get logical disk information
                var queryLogicalDisks = "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] +
                                        "'} WHERE AssocClass = Win32_LogicalDiskToPartition";
                var searcherLogicalDisks = new ManagementObjectSearcher(queryLogicalDisks);
                var managementLogicalDisks = searcherLogicalDisks.Get();
                foreach (ManagementBaseObject logicalDisk in managementLogicalDisks)
                {
                    // Extract drive letter from the logical disk name
                    var currentDriveLetter = logicalDisk["Name"].ToString();
                    if (currentDriveLetter is null || !currentDriveLetter.Equals($"{driveLetter}:"))
                        continue;

                    // Determine bus and media type for the matched disk
                    var bus = GetDriveBusType(driveIndex);
                    var type = GetDriveTypeForIndex(driveIndex, bus);

                    return (bus, type);
                }
            }
        }

        // This is returned when no logical disk carries the letter.
        return (Models.Enumerations.DriveBus.Unknown, Models.Enumerations.DriveType.Unknown);
    }

    public bool IsDriveReady(char driveLetter)
    {
        // DriveInfo accepts a bare drive letter as its name.
        var driveInfo = new DriveInfo(char.ToLowerInvariant(driveLetter).ToString());
        return driveInfo.IsReady;
    }

    /// <summary>
    /// Looks up BusType in MSFT_Disk, which lives in the storage namespace and not the default WMI
    /// namespace.
    /// </summary>
    private static Models.Enumerations.DriveBus GetDriveBusType(uint driveIndex)
    {
        var busType = Models.Enumerations.DriveBus.Unknown;

        var scopeApp = new ManagementScope(@"\\.\root\microsoft\windows\storage");
        var query
            = $"SELECT * FROM MSFT_Disk where Number = {driveIndex}"; // containing the tag that are interested in

        // create a ManagementObjectSearcher object, and pass it the scope and the 
        // query object.
        using var searcher = new ManagementObjectSearcher(query);
        
                // connect the scope to the path that contains the WMI class	
                scopeApp.Connect();
                // The scope is set after construction, so the query runs against
                // root\microsoft\windows\storage.
                searcher.Scope = scopeApp;
        

               
                // get the disk information by calling the Get method on the ManagementObjectSearcher object
                var queryCollection = searcher.Get();

                // convert the results into a ManagementBaseObject[] array
                var diskCollection = new ManagementBaseObject[queryCollection.Count];
                queryCollection.CopyTo(diskCollection, 0);

        // This takes the first match and throws if the query returned nothing.
        var busTypeValue = diskCollection[0]["BusType"];
        if (busTypeValue is not null)
        {
            // BusType numbers 0 to 18 map to the matching bus; iSCSI (9) has no bus value here.
            // Any unlisted value gives Unknown.
            busType = Convert.ToInt16(busTypeValue) switch
            {
                0 => Models.Enumerations.DriveBus.Unknown,
                1 => Models.Enumerations.DriveBus.SCSI,
                2 => Models.Enumerations.DriveBus.Ata,
                3 => Models.Enumerations.DriveBus.Ata1,
                4 => Models.Enumerations.DriveBus.Ieee1394,
                5 => Models.Enumerations.DriveBus.Ssa,
                6 => Models.Enumerations.DriveBus.FibreChannel,
                7 => Models.Enumerations.DriveBus.Usb,
                8 => Models.Enumerations.DriveBus.RaidController,
                9 => Models.Enumerations.DriveBus.Unknown,
                10 => Models.Enumerations.DriveBus.Sas,
                11 => Models.Enumerations.DriveBus.Sata,
                12 => Models.Enumerations.DriveBus.Sd,
                13 => Models.Enumerations.DriveBus.Mmc,
                14 => Models.Enumerations.DriveBus.VirtualHardwareAcceleration,
                15 => Models.Enumerations.DriveBus.FileBackedVirtualDrive,
                16 => Models.Enumerations.DriveBus.Spaces,
                17 => Models.Enumerations.DriveBus.Nvme,
                18 => Models.Enumerations.DriveBus.Scm,
                _ => Models.Enumerations.DriveBus.Unknown
            };
        }

        return busType;
    }

    /// <summary>
    /// NVMe and SCM buses decide the type without another query.
    /// </summary>
    private static Models.Enumerations.DriveType GetDriveTypeForIndex(uint driveIndex, Models.Enumerations.DriveBus busType)
    {
        if (busType == Models.Enumerations.DriveBus.Nvme)
            return Models.Enumerations.DriveType.Nvme;

        if (busType == Models.Enumerations.DriveBus.Scm)
            return Models.Enumerations.DriveType.RemappableMemory;

        var scopeApp = new ManagementScope(@"\\.\root\microsoft\windows\storage");
        var query
            = $"SELECT * FROM MSFT_PhysicalDisk where DeviceId = {driveIndex}"; // containing the tag that are interested in
        
                // create a ManagementObjectSearcher object, and pass it the scope and the 
                // query object.
                using var searcher = new ManagementObjectSearcher(query);
                
                // connect the scope to the path that contains the WMI class	
                scopeApp.Connect();
                // The query must run in the storage namespace where MSFT_PhysicalDisk is defined.
                searcher.Scope = scopeApp;
        
                // get the disk information by calling the Get method on the ManagementObjectSearcher object
                var queryCollection = searcher.Get();

        // convert the results into a ManagementBaseObject[] array
        var diskCollection = new ManagementBaseObject[queryCollection.Count];
        // diskCollection[0] below throws if no physical disk matched the index.
        queryCollection.CopyTo(diskCollection, 0);

        //$MediaType = 1 = Unspecified = Default of MSFT_PhysicalDisk.MediaType when the media type cannot be determined.
        //$MediaType = 3 = HDD - A drive that relies on spinning disks to store data and uses a magnetic head to store and retrieve data.
        //$MediaType = 4 = SSD - A drive that relies on intergrated circuits, as opposed to spinning disks or tape, to store persisted data.
        //$MediaType = 5 = SCM - A drive that uses storage class memory as its medium.This class of memory is faster than NAND flash drives but slower than DRAM.

        var driveType = Convert.ToInt16(diskCollection[0]["MediaType"]) switch
        {
            1 => Models.Enumerations.DriveType.Unspecified,
            3 => Models.Enumerations.DriveType.Spinning,
            4 => Models.Enumerations.DriveType.SolidState,
            5 => Models.Enumerations.DriveType.Unspecified,
            _ => Models.Enumerations.DriveType.Unknown
        };

        return driveType;
    }
}
