namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kinds of data that are stored, requested and cached.
/// </summary>
public enum DataTypes
{
    Anime,
    Character,
    Seiyuu,
    Episode,
    User,
    Titles,
    Mapping,
    Blacklist,
    Queue,
    WatchSession,
    File
}
