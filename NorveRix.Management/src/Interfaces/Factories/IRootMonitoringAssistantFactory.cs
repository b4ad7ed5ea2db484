/*
 * Creates an IRootMonitoringAssistant for a folder path and an online flag.
 */
using NorveRix.Models.Interfaces;

namespace NorveRix.Management.Interfaces.Factories;

public interface IRootMonitoringAssistantFactory
{
    IRootMonitoringAssistant GetRootMonitoringAssistant(string folderPath, bool isOnline);
}
