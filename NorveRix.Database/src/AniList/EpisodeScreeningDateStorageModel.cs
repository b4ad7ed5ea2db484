/*
 * Storage entity that holds one episode's screening date. Both the schedule constructor and later
 * refreshes fill it through Update.
 */
using NorveRix.Models.Anime;

namespace NorveRix.Database.AniList
{
    /// <summary>
    /// Contains the screening dates for episodes.
    /// Should be internal omly!
    /// </summary>
    public sealed class EpisodeScreeningDateStorageModel
    {
        public EpisodeScreeningDateStorageModel() { }

        public EpisodeScreeningDateStorageModel(DomainAiringSchedule schedule)
        {
            Update(schedule);
        }

        public int EpisodeNumber { get; set; }

        public EpisodeToAnimeBridge? EpisodeToAnime { get; set; }

        public int Id { get; set; }

        public DateTime ScreeningDate { get; set; }

        public void Update(DomainAiringSchedule schedule)
        {
            // An episode number of zero means the entity is unset, so the first Update takes any
            // number; after that, a schedule for a different episode throws.
            if (EpisodeNumber != 0 && EpisodeNumber != schedule.EpisodeNumber)
            {
                throw new InvalidOperationException($"Cannot update episode {EpisodeNumber} with data from schedule with episode {schedule.EpisodeNumber}");
            }

            EpisodeNumber = schedule.EpisodeNumber;
            ScreeningDate = schedule.TimeStamp;
        }
    }
}
