using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Models.Anidb;

namespace NorveRix.Repository.Interfaces.Anidb;

public interface IAnidbEpisodeRepository : IBatchRepository<AnidbEpisode>
{
    /// <summary>
    /// Each group holds named (EpisodeId, AnimeId) pairs under an int key.
    /// </summary>
    Task<List<IGrouping<int, (int EpisodeId,int AnimeId)>>> RetrieveAnidbAnimeWithMultiplePrimaryFilesAsync();
}
