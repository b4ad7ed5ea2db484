/*
 * Looks up a drive by its letter to get its bus and type, or to check whether it is ready.
 * DriveType here means the project's enum, not the one in System.IO.
 */
using NorveRix.Models.Enumerations;
using DriveType = NorveRix.Models.Enumerations.DriveType;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IDriveDetailsAssistant
{
    (DriveBus, DriveType) GetDriveType(char driveLetter);
    bool IsDriveReady(char driveLetter);
}
