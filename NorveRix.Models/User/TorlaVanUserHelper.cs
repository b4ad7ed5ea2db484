namespace NorveRix.Models.User;

/// <summary>
///     The name of the user signed in to the Misaka Network, kept where code without the token manager can read it.
/// </summary>
public static class TorlaVanUserHelper
{
    public static string Username { get; set; } = string.Empty;
}
