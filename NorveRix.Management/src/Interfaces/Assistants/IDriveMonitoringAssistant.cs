/*
 * Raises DriveUpdatedEvent with an UpdatedDrive payload to tell subscribers about drive changes.
 */
using System;
using NorveRix.Models.Roots;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IDriveMonitoringAssistant
{
    event EventHandler<UpdatedDrive> DriveUpdatedEvent;
}
