namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Makes text usable in file names.
/// </summary>
public static class FileNameExtensions
{
    /// <summary>
    ///     The text without the characters a file name may not hold.
    /// </summary>
    public static string RemoveIllegalCharacterForFileName(this string text)
    {
        var illegalCharacters = Path.GetInvalidFileNameChars();
        return string.Concat(text.Where(x => !illegalCharacters.Contains(x)));
    }
}
