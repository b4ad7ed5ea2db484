/*
 * Storage entity for one AniDB title of an anime. It is copied from a domain title plus the owning
 * anime id, and GetReadmodel maps it back to a domain title.
 */
using NorveRix.Models.Anidb;

namespace NorveRix.Database.Anidb
{
    public sealed class AnidbTitleStorageModel
    {
        public AnidbTitleStorageModel()
        {
            Language = string.Empty;
            Title = string.Empty;
            Type = string.Empty;
        }

        /// <summary>
        /// This constructor takes its strings straight from the domain title and leaves Id at zero.
        /// </summary>
        public AnidbTitleStorageModel(AnidbTitle anidbTitle, int anidbAnimeId)
        {
            AnidbAnimeId = anidbAnimeId;
            IsDeleted = anidbTitle.IsDeleted;
            Language = anidbTitle.Language;
            LastUpdate = anidbTitle.LastUpdated;
            Title = anidbTitle.Title;
            Type = anidbTitle.Type;
        }

        public AnidbAnimeStorageModel? AnidbAnime { get; private set; }

        public int AnidbAnimeId { get; private set; }

        public int Id { get; private set; }

        public DateTime? IsDeleted { get; private set; }

        public string Language { get; private set; }

        public DateTime LastUpdate { get; private set; }

        public string Title { get; private set; }

        public string Type { get; private set; }

        /// <summary>
        /// The read model carries neither the row id nor the anime id; only the title text, type,
        /// language, deletion time and update time round-trip.
        /// </summary>
        public AnidbTitle GetReadmodel()
        {
            return new AnidbTitle
            {
                Title = Title,
                Type = Type,
                IsDeleted = IsDeleted,
                Language = Language,
                LastUpdated = LastUpdate
            };
        }
    }
}
