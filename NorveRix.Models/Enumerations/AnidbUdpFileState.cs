namespace NorveRix.Models.Enumerations;

/// <summary>
///     The state of a file in the AniDB list, as the MYLISTADD command numbers it.
/// </summary>
public enum AnidbUdpFileState
{
    Normal = 0,
    Original = 1
}
