/*
 * Runs a batch retrieval pass. SetFunctions passes in one delegate that reads
 * BatchRetrievalOptions and one that persists them asynchronously.
 */
using NorveRix.Settings.BatchRetrieval;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Interfaces.Managers;

[AutomaticConcretionContainerRegistration]
public interface IBatchRetriever : IBatchHandlerBase
{
    Task DoBatchRetrievalAsync();

    void SetFunctions(Func<Task> persistOptionsFunc, Func<BatchRetrievalOptions> getOptionsFunc);
}
