using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Interfaces;

namespace NorveRix.Management.Interfaces.Assistants;

/// <summary>
/// IGlobalCache and IImportFlowManager are supplied through InjectMethods instead of constructor
/// parameters.
/// </summary>
public interface IContextMenuAssistant : IContextMenuMethodWrapper
{
    /// <summary>
    /// Injects the methods of the various Managers into the assistant
    /// </summary>
    /// <param name="globalCache">IGlobalCache</param>
    /// <param name="importFlowManager">IImportFlowManager</param>
    void InjectMethods(IGlobalCache globalCache, IImportFlowManager importFlowManager);
}
