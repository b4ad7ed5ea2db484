/*
 * Hub client contract that adds connection setup and typed invocation of hub methods by name.
 */
using MisakaNetwork.TransferModels.Interfaces;

namespace NorveRix.Management.Interfaces.Managers;

public interface IMisakaNetworkManager : IUnifiedHubClient
{
    Task SetupConnectionAsync();
    
    Task<T> InvokeMethodOnHubAsync<T>(string methodName, params object[] args);
}
