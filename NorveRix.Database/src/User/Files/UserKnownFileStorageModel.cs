/*
 * A persisted known-file row that stores two nested domain objects as JSON text beside its plain
 * columns. Update copies the columns and serializes the file details and media info with
 * source-generated contexts. GetReadmodel reverses this, substituting fresh objects when the text
 * is empty or deserializes to null. It also takes the anime title from the linked anime row when
 * that row was loaded.
 */
using NorveRix.Database.Anidb;
using NorveRix.Database.Interfaces;
using NorveRix.Models.Anidb;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.MediaInfo;

using System.Text.Json;

namespace NorveRix.Database.User.Files;

public sealed class UserKnownFileStorageModel : IProviderStorageModel<DomainKnownFileModel>, IStorageModel<DomainKnownFileModel>
{
    /// <summary>
    /// Property initializers run before this body, so UserFiles ends up as an empty list rather
    /// than the null! placeholder.
    /// </summary>
    public UserKnownFileStorageModel()
    {
        Crc = string.Empty;
        Ed2K = string.Empty;
        EpisodeType = string.Empty;
        Extension = string.Empty;
        FileVersion = string.Empty;
        Json = "{}";
        MediaInfoJson = "{}";
        SubGroup = string.Empty;
        UserFiles = new List<UserFileStorageModel>();
        FileSource = string.Empty;
        EpisodeTitle = string.Empty;
    }

    public UserKnownFileStorageModel(DomainKnownFileModel model) : this()
    {
        Update(model);
    }

    public int AnidbAnimeId { get; set; }
    public AnidbAnimeStorageModel? AnidbAnimeStorage { get; set; }
    public int AnidbEpisodeId { get; set; }
    public string Crc { get; set; }
    public string Ed2K { get; set; }
    public int EpisodeNumber { get; set; }
    public AnidbEpisodeStorageModel? EpisodeStorage { get; set; }
    public string EpisodeTitle { get; set; }
    public string EpisodeType { get; set; }
    public string Extension { get; set; }
    public string FileSource { get; set; }
    public string FileVersion { get; set; }
    public int Id { get; set; }
    public DateTime? IsDeleted { get; set; }
    public bool IsPlaceholder { get; set; }

    public string Json { get; set; }
    public DateTime LastUpdate { get; set; }

    public string MediaInfoJson { get; set; }

    public long Size { get; set; }

    public string SubGroup { get; set; }

    public List<UserFileStorageModel> UserFiles { get; set; } = null!;

    /// <summary>
    /// Unlike GetReadmodel, this returns null rather than an empty object when no media info text
    /// is stored. Update stores an empty string whenever the domain model had no media info.
    /// </summary>
    public MediaItem? GetMediaInfoReadmodel()
    {
        if (string.IsNullOrEmpty(MediaInfoJson)){
            return null;
        }

        return JsonSerializer.Deserialize(MediaInfoJson, NorveRix.Models.MediaInfoJsonContext.MediaItemJsonContext.Default.MediaItem);
    }

    /// <summary>
    /// Provider is always DataProviders.Anidb here, not User.
    /// </summary>
    public DomainKnownFileModel GetReadmodel()
    {
        var result = new DomainKnownFileModel
        {
            Id = Id,
            Ed2K = Ed2K,
            EpisodeNumber = EpisodeNumber,
            AnidbAnimeId = AnidbAnimeId,
            AnidbEpisodeId = AnidbEpisodeId,
            Size = Size,
            SubGroup = SubGroup,
            Crc = Crc,

            EpisodeTitle = EpisodeTitle,
            EpisodeType = EpisodeType,
            Extension = Extension,
            FileVersion = FileVersion,
            FileSource = FileSource,
            IsDeleted = IsDeleted,

            IsPlaceholder = IsPlaceholder,
            LastUpdate = LastUpdate,
            Provider = DataProviders.Anidb,
        };

        // Empty text, or JSON that reads back as null, yields a new AnidbFileDetails, so
        // FileDetails is never null after this.
        result.FileDetails = (string.IsNullOrEmpty(Json) ? null : JsonSerializer.Deserialize(Json, NorveRix.Models.AnidbJsonContext.AnidbFileDetailsJsonContext.Default.AnidbFileDetails)) ?? new AnidbFileDetails();
        // Uses the same fallback as the line above, so MediaInfo is never null here even where
        // GetMediaInfoReadmodel would return null.
        result.MediaInfo = (string.IsNullOrEmpty(MediaInfoJson) ? null : JsonSerializer.Deserialize(MediaInfoJson, NorveRix.Models.MediaInfoJsonContext.MediaItemJsonContext.Default.MediaItem)) ?? new MediaItem();

        // AnimeTitle is not a stored column; it is empty unless the AnidbAnimeStorage navigation
        // was loaded with the query.
        result.AnimeTitle = AnidbAnimeStorage?.Title ?? string.Empty;
        return result;
    }

    public void Update(DomainKnownFileModel data)
    {
        // A new row with Id 0 accepts any Id. An existing row must match exactly, so row 12 with
        // data Id 0 throws.
        if (Id != 0 && data.Id != Id)
        {
            throw new InvalidOperationException($"Cannot update entry with {Id} with a readmodel with Id {data.Id}");
        }

        Id = data.Id;
        Ed2K = data.Ed2K;
        EpisodeNumber = data.EpisodeNumber;
        AnidbAnimeId = data.AnidbAnimeId;
        AnidbEpisodeId = data.AnidbEpisodeId;
        Size = data.Size;
        SubGroup = data.SubGroup;
        Crc = data.Crc;

        EpisodeTitle = data.EpisodeTitle;
        EpisodeType = data.EpisodeType;
        FileSource = data.FileSource;
        Extension = data.Extension;
        FileVersion = data.FileVersion;
        IsDeleted = data.IsDeleted;
        IsPlaceholder = data.IsPlaceholder;
        LastUpdate = data.LastUpdate;
        
        // A null FileDetails serializes as the text null, which GetReadmodel turns back into a
        // default AnidbFileDetails.
        Json = JsonSerializer.Serialize(data.FileDetails, NorveRix.Models.AnidbJsonContext.AnidbFileDetailsJsonContext.Default.AnidbFileDetails);
        // Stores an empty string rather than the text null, so GetMediaInfoReadmodel returns null
        // for it.
        MediaInfoJson = data.MediaInfo != null ? JsonSerializer.Serialize(data.MediaInfo, NorveRix.Models.MediaInfoJsonContext.MediaItemJsonContext.Default.MediaItem) : string.Empty;
    }
}
