namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Extensions for the role text of a character in an anime.
/// </summary>
public static class CharacterRoleExtensions
{
    /// <summary>
    ///     Turns the role text a provider gives ("main character in", "secondary cast in",
    ///     "appears in", "cameo appearance in", or MAIN, SUPPORTING, BACKGROUND) into Main,
    ///     Supporting or Background; any other text is returned as it is.
    /// </summary>
    public static string ConvertAnidbRoleToDomainRole(this string role)
    {
        return role.Trim().ToLowerInvariant() switch
        {
            "main character in" or "main" => "Main",
            "secondary cast in" or "supporting" => "Supporting",
            "appears in" or "cameo appearance in" or "background" => "Background",
            _ => role
        };
    }
}
