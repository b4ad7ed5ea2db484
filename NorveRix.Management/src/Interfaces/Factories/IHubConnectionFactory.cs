/*
 * Builds a SignalR HubConnection for a hub path, given an async token provider.
 */
using Microsoft.AspNetCore.SignalR.Client;

namespace NorveRix.Management.Interfaces.Factories;

public interface IHubConnectionFactory
{
    HubConnection BuildHubConnection(string hubPath, Func<Task<string?>> tokenFunc);
}
