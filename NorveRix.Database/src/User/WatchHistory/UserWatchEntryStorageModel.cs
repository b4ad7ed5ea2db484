/*
 * A persisted watch entry row that maps field by field onto UserWatchEntryModel. Update checks the
 * Id and copies every mapped value. GetReadmodel copies them back. The AnidbAnime and WatchSession
 * navigations and the Json column are not part of either direction.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.Interfaces;
using NorveRix.Models.User.WatchHistory;
using System;
using System.Linq;

namespace NorveRix.Database.User.WatchHistory;

public class UserWatchEntryStorageModel : IProviderStorageModel<UserWatchEntryModel>, IStorageModel<UserWatchEntryModel>
{
    public UserWatchEntryStorageModel()
    {
        // FileEd2K starts empty so that a row built without Update has no null hash.
        Json = "{}";

        FileEd2K = string.Empty;
    }

    public UserWatchEntryStorageModel(UserWatchEntryModel data) : this()
    {
        Update(data);
    }

    public AnidbAnimeStorageModel? AnidbAnime { get; set; }
    public int AnidbEpisodeType { get; set; }
    public int AnidbId { get; set; }
    public long DurationInSeconds { get; set; }
    public int Episode { get; set; }
    public string FileEd2K { get; set; }
    public long FileSize { get; set; }
    public int Id { get; set; }
    public DateTime? IsDeleted { get; set; }
    public bool IsPlaceholder { get; set; }
    public string Json { get; set; }
    public DateTime LastUpdate { get; set; }
    /// <summary>
    /// Nullable and copied as is both ways.
    /// </summary>
    public string? SynchronizationUid { get; set; }
    public bool SynchronizedWithAniDb { get; set; }
    public DateTime WatchDate { get; set; }
    public UserWatchSessionStorageModel? WatchSession { get; set; }
    /// <summary>
    /// Nullable; null means the entry is linked to no watch session.
    /// </summary>
    public int? WatchSessionId { get; set; }
    public NorveRix.Models.Enumerations.WatchStatus WatchStatus { get; set; }

    /// <summary>
    /// Navigation properties are left out; callers get WatchSessionId, not the session itself.
    /// </summary>
    public UserWatchEntryModel GetReadmodel()
    {
        return new UserWatchEntryModel
        {
            Id = Id,
            AnidbEpisodeType = AnidbEpisodeType,
            AnidbId = AnidbId,
            DurationInSeconds = DurationInSeconds,
            Episode = Episode,
            FileEd2K = FileEd2K,
            FileSize = FileSize,
            IsDeleted = IsDeleted,
            SynchronizationUid = SynchronizationUid,
            SynchronizedWithAniDb = SynchronizedWithAniDb,
            WatchDate = WatchDate,
            WatchStatus = WatchStatus,
            IsPlaceholder = IsPlaceholder,
            LastUpdate = LastUpdate,
            WatchSessionId = WatchSessionId,
        };
    }

    public void Update(UserWatchEntryModel data)
    {
        // Only a nonzero incoming Id is checked. Data Id 0 passes, and the next line sets the
        // row's Id to 0; row 6 with data Id 6 passes unchanged.
        if (data.Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update watch entry model with Id {Id} from a domain model with Id {data.Id}");
        }

        Id = data.Id;
        AnidbEpisodeType = data.AnidbEpisodeType;
        AnidbId = data.AnidbId;
        DurationInSeconds = data.DurationInSeconds;
        Episode = data.Episode;
        FileEd2K = data.FileEd2K;
        FileSize = data.FileSize;
        IsDeleted = data.IsDeleted;
        SynchronizationUid = data.SynchronizationUid;
        SynchronizedWithAniDb = data.SynchronizedWithAniDb;
        WatchDate = data.WatchDate;
        WatchStatus = data.WatchStatus;
        // LastUpdate is taken from the incoming model, so a read followed by Update keeps the same
        // timestamp.
        LastUpdate = data.LastUpdate;
        IsPlaceholder = data.IsPlaceholder;
        WatchSessionId = data.WatchSessionId;
    }
}
