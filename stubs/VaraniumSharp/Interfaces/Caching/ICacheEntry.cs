// Stand-in for VaraniumSharp's ICacheEntry (VaraniumSharp is not served here).
namespace VaraniumSharp.Interfaces.Caching;

/// <summary>
///     An item held by a cache; it is stored under its <see cref="IEntity.Id" />.
/// </summary>
public interface ICacheEntry : IEntity
{
}
