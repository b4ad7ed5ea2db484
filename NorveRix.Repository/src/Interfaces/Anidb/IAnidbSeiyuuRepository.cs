/*
 * An empty interface: the AniDB seiyuu repository adds nothing to ISeiyuuRepository.
 */
using NorveRix.Models.Seiyuu;

namespace NorveRix.Repository.Interfaces.Anidb;

public interface IAnidbSeiyuuRepository : ISeiyuuRepository<DomainSeiyuu>
{
}
