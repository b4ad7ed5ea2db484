namespace NorveRix.Models.Enumerations;

/// <summary>
///     The sources that anime data comes from.
/// </summary>
public enum DataProviders
{
    Anidb,
    AniList,
    Mal,
    User
}
