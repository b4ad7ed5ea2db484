/*
 * Resolves a root monitor from the container, initializes it for the given folder and turns its
 * watcher on only for an online root, so an offline root is returned idle. A missing folder leaves
 * the monitor uninitialized, and the SetWatcherState call then only logs a warning.
 */
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Models.Interfaces;
using VaraniumSharp.Attributes;
using VaraniumSharp.Interfaces.DependencyInjection;

namespace NorveRix.Management.Assistants.Roots;

[AutomaticContainerRegistration(typeof(IRootMonitoringAssistantFactory))]
public class RootMonitoringFactory : IRootMonitoringAssistantFactory
{
    private readonly IContainerFactoryWrapper _containerFactoryWrapper;

    public RootMonitoringFactory(IContainerFactoryWrapper containerFactoryWrapper)
    {
        _containerFactoryWrapper = containerFactoryWrapper;
    }

    public IRootMonitoringAssistant GetRootMonitoringAssistant(string folderPath, bool isOnline)
    {
        var rootMonitoringAssistant = _containerFactoryWrapper.Resolve<IRootMonitoringAssistant>();
        rootMonitoringAssistant.Init(folderPath);

        if (isOnline)
            rootMonitoringAssistant.SetWatcherState(true);

        return rootMonitoringAssistant;
    }
}
