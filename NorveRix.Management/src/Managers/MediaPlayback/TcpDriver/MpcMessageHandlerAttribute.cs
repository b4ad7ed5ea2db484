/*
 * Tags a method with the MPC message text it handles. It may be placed on methods only.
 */
namespace NorveRix.Management.Managers.MediaPlayback.TcpDriver;

[AttributeUsage(AttributeTargets.Method)]
public sealed class MpcMessageHandlerAttribute : Attribute
{
    public MpcMessageHandlerAttribute(string mpcMessage)
    {
        MpcMessage = mpcMessage;
    }

    public string MpcMessage { get; }
}
