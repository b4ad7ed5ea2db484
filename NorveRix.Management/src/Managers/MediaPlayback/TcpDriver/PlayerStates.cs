/*
 * Defines player state names as strings that equal their property names through nameof, so Paused
 * returns "Paused".
 */
namespace NorveRix.Management.Managers.MediaPlayback.TcpDriver;

public static class PlayerStates
{
    public static string Closed => nameof(Closed);

    public static string Loading => nameof(Loading);

    public static string Paused => nameof(Paused);

    public static string Playing => nameof(Playing);

    public static string Stopped => nameof(Stopped);
}
