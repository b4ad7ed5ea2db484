using NorveRix.Models.Seiyuu;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     A stored voice actor, with the roles they play.
/// </summary>
public interface ISeiyuuStorageEntity : IDatabaseEntity
{
    List<DomainSeiyuuRole> Roles { get; }
}
