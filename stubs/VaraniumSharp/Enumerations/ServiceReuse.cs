// Stand-in for VaraniumSharp's ServiceReuse enumeration (VaraniumSharp is not served here).
namespace VaraniumSharp.Enumerations;

/// <summary>
///     How the container reuses an instance it built: Default and SingleRequest build a new one on each
///     resolve; Singleton, PerScope and PerLifetime keep one for the container (it has no child scopes).
/// </summary>
public enum ServiceReuse
{
    Default,
    Singleton,
    PerScope,
    PerLifetime,
    SingleRequest
}
