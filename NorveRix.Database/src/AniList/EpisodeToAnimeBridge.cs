/*
 * Bridge entity that ties an episode screening date to an AniList anime by their ids, tagged with
 * the data provider it came from.
 */
using NorveRix.Database.Anidb;
using NorveRix.Models.Enumerations;

namespace NorveRix.Database.AniList
{
    public sealed class EpisodeToAnimeBridge
    {
        public int AniListAnimeId { get; set; }

        public AniListAnimeStorageModel? AniListAnimeStorageModel { get; set; }

        public EpisodeScreeningDateStorageModel? EpisodeScreeningDate { get; set; }

        public int EpisodeScreeningId { get; set; }

        public DataProviders Provider { get; set; }
    }
}
