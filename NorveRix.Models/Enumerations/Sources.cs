namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where the files of an anime were taken from.
/// </summary>
public enum Sources
{
    Unknown,
    BluRay,
    Dtv,
    DVD,
    Hdtv,
    Multi,
    NoFiles,
    TV,
    Web
}
