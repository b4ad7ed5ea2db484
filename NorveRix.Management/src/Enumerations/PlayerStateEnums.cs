/*
 * Lists the states a player can be in, from connecting through playback to closed.
 */
namespace NorveRix.Management.Enumerations;

public enum PlayerStateEnums
{
    Stopped,
    Playing,
    Paused,
    Closed,
    NotConnected,
    Connecting
}
