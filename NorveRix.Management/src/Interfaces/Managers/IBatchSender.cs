/*
 * Declares a batch handler whose one operation runs an asynchronous batch push.
 */
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Interfaces.Managers;

[AutomaticConcretionContainerRegistration]
public interface IBatchSender : IBatchHandlerBase
{
    Task DoBatchPushAsync();
}
