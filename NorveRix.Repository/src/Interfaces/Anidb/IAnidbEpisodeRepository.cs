using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Models.Anidb;

namespace NorveRix.Repository.Interfaces.Anidb;

public interface IAnidbEpisodeRepository : IBatchRepository<AnidbEpisode>
{
    /// <summary>
    /// Each group holds named (AnimeId, EpisodeNumber) pairs under the anime id.
    /// </summary>
    Task<List<IGrouping<int, (int AnimeId, int EpisodeNumber)>>> RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync();
}
