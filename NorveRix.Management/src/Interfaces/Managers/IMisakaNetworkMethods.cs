/*
 * Returns the push or pull handler for a request type; each handler takes a payload and returns a
 * success flag.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;

namespace NorveRix.Management.Interfaces.Managers;

public interface IMisakaNetworkMethods
{
    Func<IApiPayload, Task<bool>> RetrievePushFunction(MisakaNetworkRequestType requestType);
    
    Func<IApiPayload, Task<bool>> RetrievePullFunction(MisakaNetworkRequestType requestType);
}
