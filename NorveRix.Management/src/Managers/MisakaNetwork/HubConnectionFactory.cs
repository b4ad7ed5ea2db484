/*
 * Builds a SignalR client connection to a hub on the Misaka network server, joining the base URL
 * from UrlPathBuilder with the given hub path and handing token retrieval to the caller's
 * delegate. The connection is returned unstarted, so the caller must start it.
 */
using NorveRix.Management.Assistants.PathBuilder;
using NorveRix.Management.Interfaces.Factories;
using Microsoft.AspNetCore.SignalR.Client;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Managers.MisakaNetwork;

[AutomaticContainerRegistration(interfaceType: typeof(IHubConnectionFactory), serviceReuse: ServiceReuse.Singleton)]
public class HubConnectionFactory : IHubConnectionFactory
{
    public HubConnection BuildHubConnection(string hubPath, Func<Task<string?>> tokenFunc)
    {
        var hubBuilder = new HubConnectionBuilder();

        // Exactly one slash is inserted, so a hubPath of "chat" yields the base URL plus "/chat".
        hubBuilder.WithUrl(UrlPathBuilder.GetMisakaNetworkUrl() + '/' + hubPath,
                           options =>
                           {
                               options.AccessTokenProvider = tokenFunc;
                           });

        var hubConnection = hubBuilder.Build();

        return hubConnection;
    }
}
