namespace NorveRix.Models.Enumerations;

/// <summary>
///     Where an anime mapping is kept: only here, here and on the Misaka Network, or only on the Misaka Network.
/// </summary>
public enum MappingLocation
{
    Local,
    Synchronized,
    Remote
}
