/*
 * Storage entity for a mapping between an AniDB anime and another provider's entry. It keeps key
 * fields as columns and the full domain mapping as JSON. Update validates and copies a domain
 * mapping; GetReadmodel restores it from JSON and then overwrites the fields that the columns own.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.AniList;
using NorveRix.Database.Interfaces;
using NorveRix.Models;
using NorveRix.Models.AnimeMapping;
using NorveRix.Models.Enumerations;
using System.Text.Json;

namespace NorveRix.Database.AnimeMapping
{
    public sealed class AnimeMappingStorageModel : IProviderStorageModel<DomainAnimeMapping>
    {
        public AnimeMappingStorageModel()
        {
            AnidbEpisodeType = string.Empty;
            Json = string.Empty;
        }

        public AnimeMappingStorageModel(DomainAnimeMapping mappingItem) : this()
        {
            Update(mappingItem);
        }

        public AnidbAnimeStorageModel? AniDbAnime { get; set; }

        public string AnidbEpisodeType { get; set; }

        public int AniDbId { get; set; }

        public AniListAnimeStorageModel? AniListAnime { get; set; }


        /// <summary>
        /// id of the AniList entry.
        /// </summary>
        public int AniListId { get; private set; }

        public int Id { get; set; }

        public DateTime? IsDeleted { get; set; }

        public bool IsPlaceholder { get; set; }

        public string Json { get; set; }

        public DateTime LastUpdate { get; set; }

        public Guid MappingGuid { get; set; }

        public bool MappingsSynchronized { get; set; }

        public DataProviders Provider { get; set; }

        public DomainAnimeMapping GetReadmodel()
        {
            var readmodel = JsonSerializer.Deserialize(Json, AnimeMappingJsonContext.DomainAnimeMappingJsonContext.Default.DomainAnimeMapping);

            // JSON that deserializes to null yields a bare mapping carrying only the row id.
            readmodel ??= new DomainAnimeMapping
            {
                Id = Id
            };

            // The row's Id and MappingsSynchronized column replace whatever the JSON held, and
            // InitialSetup is always reset to false.
            readmodel.Id = Id;

            // Just to be safe
            readmodel.InitialSetup = false;
            readmodel.IsSynchronized = MappingsSynchronized;

            return readmodel;
        }

        public void Update(DomainAnimeMapping mappingItem)
        {
            // A mapping without an AniDB id is rejected, because AniDbId is a non-nullable column.
            if (mappingItem.AnidbId.HasValue is false)
            {
                throw new InvalidOperationException("AniDB Id for a mapping cannot be empty");
            }

            AniDbId = mappingItem.AnidbId.Value;

            // AniListId is written only for AniList mappings; for other providers it keeps its
            // previous value, which is zero on a new entity.
            if (mappingItem.Provider == DataProviders.AniList)
            {
                AniListId = mappingItem.ProviderId;
            }

            Provider = mappingItem.Provider;
            // A null AniDB episode type is stored as an empty string.
            AnidbEpisodeType = mappingItem.AnidbEpisodeType ?? string.Empty;
            LastUpdate = mappingItem.LastUpdate;
            IsPlaceholder = mappingItem.IsPlaceholder;
            IsDeleted = mappingItem.IsDeleted;
            MappingsSynchronized = mappingItem.IsSynchronized;
            MappingGuid = mappingItem.MappingGuid;
            // The JSON is serialized from the incoming mapping, so it holds the caller's Id rather
            // than this row's; GetReadmodel restores the row Id.
            Json = JsonSerializer.Serialize(mappingItem, AnimeMappingJsonContext.DomainAnimeMappingJsonContext.Default.DomainAnimeMapping);
        }
    }
}
