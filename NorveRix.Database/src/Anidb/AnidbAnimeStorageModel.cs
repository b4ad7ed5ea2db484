/*
 * Storage entity for an AniDB anime. The shared anime base builds it from a full domain anime, an
 * ography entry or a seiyuu role; the local constructors build a placeholder from a title
 * collection or an episode. Its collections link titles, episodes, characters, seiyuu, MyAnimeList
 * entries, and user files, positions and watch entries. The override adds linked MyAnimeList ids
 * to the read model the base class passes in.
 */
using NorveRix.Database.MyAnimeList;
using NorveRix.Database.Interfaces;
using NorveRix.Database.ProviderBase;
using NorveRix.Database.User.Anidb;
using NorveRix.Database.User.Files;
using NorveRix.Database.User.WatchHistory;
using NorveRix.Models.Anidb;
using NorveRix.Models.Anime;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Database.Anidb
{
    public sealed class AnidbAnimeStorageModel : AnimeStorageBase, IAnimeStorageModel<DomainAnime>
    {
        public AnidbAnimeStorageModel() : base(DataProviders.Anidb) { }

        public AnidbAnimeStorageModel(DomainAnime anime) : base(anime, DataProviders.Anidb) { }

        public AnidbAnimeStorageModel(DomainOgraphyEntry anime, DateTime lastUpdate) : base(anime, lastUpdate, DataProviders.Anidb) { }

        public AnidbAnimeStorageModel(DomainSeiyuuRole role, DateTime lastUpdate) : base(role, lastUpdate, DataProviders.Anidb) { }

        public AnidbAnimeStorageModel(AnidbTitleCollection titleCollection) : this()
        {
            Id = titleCollection.Id;
            // A title collection supplies only an id, update time and main title, so the entity is
            // flagged as a placeholder.
            IsPlaceholder = true;
            LastUpdate = titleCollection.LastUpdate;
            Title = titleCollection.GetMainTitle();
        }

        public AnidbAnimeStorageModel(AnidbEpisode episode) : this()
        {
            Id = episode.AnidbId;
            // An episode supplies only its anime id, update time and anime title, so this path
            // also yields a placeholder.
            IsPlaceholder = true;
            LastUpdate = episode.LastUpdate;
            Title = episode.AnimeTitle;
        }

        public ICollection<AnidbTitleStorageModel>? AnidbTitles { get; set; }

        public ICollection<AnidbAnimeToCharacterJoin>? CharacterJoins { get; set; }

        public ICollection<AnidbEpisodeStorageModel>? Episodes { get; set; }

        public ICollection<UserLastKnownPositionStorageModel>? LastKnownPositions { get; set; }

        public ICollection<MalAnimeStorageModel>? MalAnime { get; set; }

        public ICollection<AnidbAnimeToSeiyuuJoin>? SeiyuuJoins { get; set; }

        public ICollection<UserKnownFileStorageModel>? UserKnownFiles { get; set; }

        public ICollection<UserWatchEntryStorageModel>? WatchEntries { get; set; }

        protected override void GetAdditionalReadmodelData(DomainAnime readmodel)
        {
            // The pattern match skips a null or empty collection; otherwise each linked entry adds
            // its Id, so two linked MyAnimeList entries add two ids.
            if (MalAnime is { Count: > 0 })
            {
                readmodel.Resources.MalIds.AddRange(MalAnime.Select(x => x.Id));
            }
        }
    }
}
