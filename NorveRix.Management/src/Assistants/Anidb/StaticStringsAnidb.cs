namespace NorveRix.Management.Assistants.Anidb;

/// <summary>
/// Messages of the AniDB UDP API that callers compare against.
/// </summary>
public static class StaticStringsAnidb
{
    /// <summary>
    /// The error a file lookup reports when AniDB does not know the file.
    /// </summary>
    public const string FileNotOnAnidb = "File is not on AniDB";
}
