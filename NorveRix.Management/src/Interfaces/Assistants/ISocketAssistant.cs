/*
 * Wraps a socket together with settable network, reader and writer streams. It offers methods to
 * set up the socket from an address family, socket type and protocol, to connect to an IPEndPoint,
 * to set up the streams, and to close.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace NorveRix.Management.Interfaces.Assistants;

public interface ISocketAssistant
{
    NetworkStream NetworkStream { get; set; }

    StreamReader StreamReader { get; set; }

    StreamWriter StreamWriter { get; set; }
    void Close();
    Task ConnectAsync(IPEndPoint endPoint);

    void SetupSocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType);

    void SetupStreams();
}
