namespace NorveRix.Models.Enumerations;

/// <summary>
///     The kinds of file collection the user can set for an anime.
/// </summary>
public static class FileCollectionTypeEnum
{
    public const string Normal = "Normal";

    public static readonly List<string> FileCollectionTypes = [Normal];
}
