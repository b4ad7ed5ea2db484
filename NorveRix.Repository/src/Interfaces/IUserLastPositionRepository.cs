/*
 * Stores DomainFileLastPosition records in batches. It fetches the position, or its id, for an
 * episode id and resets the positions for a list of episode ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Models.Files;

namespace NorveRix.Repository.Interfaces;

public interface IUserLastPositionRepository : IBatchRepository<DomainFileLastPosition>
{
    Task<DomainFileLastPosition> GetLastKnownPositionForEpisodeAsync(int episodeId);
    Task<int?> GetPositionIdForEpisodeIdAsync(int anidbEpisodeId);
    Task ResetLastKnownPositionsAsync(List<int> anidbEpisodeIds);
}
