namespace NorveRix.Models.MediaPlayback;

/// <summary>
///     Marks a class as a media player driver and says what the player it drives can do.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class MediaPlayerDriverAttribute : Attribute
{
    public MediaPlayerDriverAttribute(string driverId, string driverName, bool connectable, bool supportPlaylist,
        bool playlistRearranging, bool supportArbitraryPlaylistStartLocation, bool supportRemotePlayer)
    {
        DriverId = new Guid(driverId);
        DriverName = driverName;
        Connectable = connectable;
        SupportPlaylist = supportPlaylist;
        PlaylistRearranging = playlistRearranging;
        SupportArbitraryPlaylistStartLocation = supportArbitraryPlaylistStartLocation;
        SupportRemotePlayer = supportRemotePlayer;
    }

    /// <summary>
    ///     Whether a player that is already open can be connected to.
    /// </summary>
    public bool Connectable { get; }

    public Guid DriverId { get; }

    public string DriverName { get; }

    public bool PlaylistRearranging { get; }

    public bool SupportArbitraryPlaylistStartLocation { get; }

    public bool SupportPlaylist { get; }

    /// <summary>
    ///     Whether the player can run on another computer.
    /// </summary>
    public bool SupportRemotePlayer { get; }

    public override string ToString()
    {
        return DriverName;
    }
}
