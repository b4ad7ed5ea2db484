namespace NorveRix.Models.Enumerations;

/// <summary>
///     The state of the connection to the Misaka Network.
/// </summary>
public enum NetworkStatus
{
    Disconnected,
    Connecting,
    Connected,
    Reconnecting,
    NoToken
}
