// Stand-in for VaraniumSharp's IEntity (VaraniumSharp is not served here).
namespace VaraniumSharp.Interfaces.Caching;

/// <summary>
///     An item that can be persisted through a cache, identified by its id.
/// </summary>
public interface IEntity
{
    int Id { get; }
}
