/*
 * An empty interface: the AniList seiyuu repository adds nothing to ISeiyuuRepository.
 */
using NorveRix.Models.Seiyuu;

namespace NorveRix.Repository.Interfaces.AniList;

public interface IAniListSeiyuuRepository : ISeiyuuRepository<DomainSeiyuu>
{
}
