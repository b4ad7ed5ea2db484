/*
 * Storage entity for an AniDB episode that keeps the whole domain episode as JSON alongside
 * separate columns. Update copies the ids and flags, serializes the episode, and splits its number
 * into a numeric part and a type. GetReadmodel deserializes the JSON back.
 */
using NorveRix.Database.Interfaces;
using NorveRix.Database.User.Files;
using NorveRix.Models.Anidb;
using NorveRix.Models.Interfaces;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using System.Text.Json;

namespace NorveRix.Database.Anidb
{
    public sealed class AnidbEpisodeStorageModel : IProviderStorageModel<AnidbEpisode>
    {
        public AnidbEpisodeStorageModel()
        {
            // Strings start empty, so a parameterless instance never holds null text.
            AnidbEpisodeNumber = string.Empty;
            EpisodeType = string.Empty;
            Json = string.Empty;
        }

        public AnidbEpisodeStorageModel(AnidbEpisode anidbEpisode) : this()
        {
            Update(anidbEpisode);
        }

        public AnidbAnimeStorageModel? AnidbAnime { get; set; }

        public int AnidbAnimeId { get; set; }

        public string AnidbEpisodeNumber { get; private set; }

        public int EpisodeNumber { get; private set; }

        public string EpisodeType { get; private set; }

        public int Id { get; private set; }

        public DateTime? IsDeleted { get; set; }

        public bool IsPlaceholder { get; private set; }

        public string Json { get; private set; }

        public ICollection<UserLastKnownPositionStorageModel>? LastKnownPositions { get; set; }

        public DateTime LastUpdate { get;  private set; }

        public ICollection<UserKnownFileStorageModel>? UserKnownFiles { get; set; }



        public AnidbEpisode GetReadmodel()
        {
            var readmodel = JsonSerializer.Deserialize(Json, AnidbJsonContext.AnidbEpisodeJsonContext.Default.AnidbEpisode);

            // If the JSON deserializes to null, a placeholder episode carrying only this row's Id
            // is returned instead.
            readmodel ??= new AnidbEpisode
            {
                Id = Id,
                IsPlaceholder = true
            };

            return readmodel;
        }

        public void Update(AnidbEpisode data)
        {
            // Id zero marks an unset entity; once it is set, only data with the same id is
            // accepted, so updating id 5 with data for id 7 throws.
            if (Id != 0 && Id != data.Id)
            {
                throw new InvalidOperationException($"Cannot update AnidbEpisode with {Id} from an entry with {data.Id}");
            }

            Id = data.Id;
            AnidbAnimeId = data.AnidbId;
            AnidbEpisodeNumber = data.EpisodeNumber;
            IsPlaceholder = data.IsPlaceholder;
            IsDeleted = data.IsDeleted;
            LastUpdate = data.LastUpdate;
            Json = JsonSerializer.Serialize(data, AnidbJsonContext.AnidbEpisodeJsonContext.Default.AnidbEpisode);
            // AnidbEpisodeNumber is built from the raw episode number string and supplies the
            // numeric part and type, which are stored as separate columns.
            var episodeNumber = new AnidbEpisodeNumber(data.EpisodeNumber);
            EpisodeNumber = episodeNumber.EpisodeNumber;
            EpisodeType = episodeNumber.EpisodeType;
        }
    }
}
