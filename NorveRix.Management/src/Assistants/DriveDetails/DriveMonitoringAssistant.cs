/*
 * Watches WMI for volumes being added or removed and republishes each change as an UpdatedDrive
 * through DriveUpdatedEvent. The constructor starts the subscription on the thread pool. The
 * watcher's callback turns each event into a drive letter and an arrival flag. Subscribers receive
 * the event on the thread that raised it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Management;
using System.Reflection.Metadata;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.Roots;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using File = System.IO.File;

namespace NorveRix.Management.Assistants.DriveDetails;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IDriveMonitoringAssistant), ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public sealed class DriveMonitoringAssistant : IDriveMonitoringAssistant
{
    public DriveMonitoringAssistant()
    {
        // Ensure GUI thread in remains unaffected.
        Task.Run(MonitorDrives);
    }

    public event EventHandler<UpdatedDrive?>? DriveUpdatedEvent;

    private void MonitorDrives()
    {
        var watcher = new ManagementEventWatcher();
        // In Win32_VolumeChangeEvent, EventType 2 is a volume arrival and 3 is a removal, so WMI
        // drops the other change types before they reach the handler.
        var query = new WqlEventQuery("SELECT * FROM Win32_VolumeChangeEvent WHERE EventType = 2 or EventType = 3");
        watcher.EventArrived += WatcherOnEventArrived;
        watcher.Query = query;

        // Wait for drives to be added or removed.
        watcher.Start();
    }

    private void WatcherOnEventArrived(object sender, System.Management.EventArrivedEventArgs eventArgs)
    {
        var driveName = eventArgs.NewEvent.Properties["DriveName"].Value.ToString();

        if (driveName is not null)
        {
            var eventType = Convert.ToInt16(eventArgs.NewEvent.Properties["EventType"].Value);
            // DriveName holds a value such as "E:", so index 0 is the letter. True means the
            // volume arrived and false means it was removed.
            var driveStatus = new UpdatedDrive(driveName[0], eventType is 2);
            DriveUpdatedEvent?.Invoke(this, driveStatus);
        }
    }
}
