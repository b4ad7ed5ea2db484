namespace NorveRix.Models.Enumerations;

/// <summary>
///     Messages the managers and repositories report with.
/// </summary>
public static class ManagementStaticString
{
    public const string InvalidProvider = "The provider is not supported here";
}
