namespace NorveRix.Management.Managers.MediaPlayback.TcpDriver;

/// <summary>
/// Command names sent to MPC-HC as plain strings; each value equals its own property name, such as "Play".
/// </summary>
public static class MpcCommands
{
    public static string ClearPlaylist => nameof(ClearPlaylist);

    public static string GetApiVersion => nameof(GetApiVersion);

    public static string GetCurrentPlaylist => nameof(GetCurrentPlaylist);

    public static string GetPlayerStatus => nameof(GetPlayerStatus);

    public static string InsertPlaylistEntry => nameof(InsertPlaylistEntry);

    public static string Pause => nameof(Pause);

    public static string Play => nameof(Play);

    public static string PlayPlaylistFile => nameof(PlayPlaylistFile);

    public static string RemovePlaylistEntry => nameof(RemovePlaylistEntry);

    public static string SeekTo => nameof(SeekTo);

    public static string ShowOnScreenMessage => nameof(ShowOnScreenMessage);

    public static string Stop => nameof(Stop);
}
