/*
 * Wraps one socket and the streams built on it, and needs a fixed call order: SetupSocket creates
 * the socket, ConnectAsync connects it, SetupStreams wraps the connected socket in a NetworkStream
 * with a reader and writer, and Close closes it. ConnectAsync and SetupStreams throw
 * InvalidOperationException when called out of that order.
 */
using NorveRix.Management.Interfaces.Assistants;
using System.IO;
using System.Net.Sockets;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Assistants.Sockets;

/// <summary>
/// <see cref="ISocketAssistant"/>
/// </summary>
[AutomaticContainerRegistration(typeof(ISocketAssistant))]
public sealed class SocketAssistant : ISocketAssistant
{
    /// <summary>
    /// Null until SetupSocket runs; each SetupSocket call replaces it with a new socket.
    /// </summary>
    private Socket? _socket;
    
    /// <summary>
    /// <see cref="ISocketAssistant.NetworkStream"/>
    /// </summary>
    public NetworkStream? NetworkStream { get; set; }
    
    /// <summary>
    /// <see cref="ISocketAssistant.StreamReader"/>
    /// </summary>
    public StreamReader? StreamReader { get; set; }
    
    /// <summary>
    /// <see cref="ISocketAssistant.StreamWriter"/>
    /// </summary>
    public StreamWriter? StreamWriter { get; set; }

    /// <summary>
    /// <see cref="ISocketAssistant.Close"/>
    /// </summary>
    public void Close()
    {
        // Does nothing if SetupSocket has never run.
        _socket?.Close();
    }

    /// <summary>
    /// <see cref="ISocketAssistant.ConnectAsync"/>
    /// </summary>
    public async Task ConnectAsync(System.Net.IPEndPoint endPoint)
    {
        if (_socket != null)
        {
            await _socket.ConnectAsync(endPoint).ConfigureAwait(false);
        }
        else
        {
            throw new InvalidOperationException("Cannot connect if the Socket hasn't been set up");
        }
    }

    /// <summary>
    /// <see cref="ISocketAssistant.SetupSocket"/>
    /// </summary>
    public void SetupSocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
    {
        _socket = new Socket(addressFamily, socketType, protocolType);
    }

    /// <summary>
    /// <see cref="ISocketAssistant.SetupStreams"/>
    /// </summary>
    public void SetupStreams()
    {
        // A null socket fails this check the same way as an unconnected one.
        if (_socket?.Connected == true)
        {
            NetworkStream = new NetworkStream(_socket);
            // The reader and writer share this one NetworkStream.
            StreamReader = new StreamReader(NetworkStream);
            StreamWriter = new StreamWriter(NetworkStream);
        }
        else
        {
            throw new InvalidOperationException("Cannot get streams if the socket isn't connected");
        }
    }
}
