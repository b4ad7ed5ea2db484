/*
 * Hands out socket assistants by resolving ISocketAssistant from the dependency container on each
 * Create call, so the singleton factory gives callers a way to get assistants without holding one.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Factories;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.DependencyInjection;

namespace NorveRix.Management.Assistants.Sockets;

/// <summary>
/// <see cref="ISocketFactory"/>
/// </summary>
[AutomaticContainerRegistration(typeof(ISocketFactory), ServiceReuse.Singleton)]
public sealed class SocketFactory : ISocketFactory
{
    private readonly IContainerFactoryWrapper _containerFactoryWrapper;

    /// <summary>
    /// <see cref="SocketFactory"/>
    /// </summary>
    public SocketFactory(IContainerFactoryWrapper containerFactoryWrapper)
    {
        _containerFactoryWrapper = containerFactoryWrapper;
    }

    /// <summary>
    /// <see cref="ISocketFactory.Create"/>
    /// </summary>
    public ISocketAssistant Create()
    {
        // The factory keeps no assistants of its own, so each call goes back to the container.
        return _containerFactoryWrapper.Resolve<ISocketAssistant>();
    }
}
