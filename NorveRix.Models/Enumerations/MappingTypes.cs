namespace NorveRix.Models.Enumerations;

/// <summary>
///     How an anime mapping came about.
/// </summary>
public enum MappingTypes
{
    Manual,
    UserCreated,
    Auto,
    HighConfidenceAutoMap,
    MehConfidenceAutoMap,
    LowConfidenceAutoMap,
    MultiType,
    MultiLink
}
