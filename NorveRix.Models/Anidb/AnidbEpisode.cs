using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.Anidb;

/// <summary>
///     An AniDB episode with the files AniDB knows for it.
/// </summary>
public sealed class AnidbEpisode : IProviderEntity
{
    // Positions of the fields in an AniDB FILE reply split at '|': the file id, then the fields the fmask
    // 7BF8FBF8FC and the amask F0ECFCC1 ask for, in AniDB's order.
    private const int EpisodeIdField = 2;
    private const int MyListIdField = 4;
    private const int StateField = 6;
    private const int SizeField = 7;
    private const int Ed2KField = 8;
    private const int CrcField = 11;
    private const int SourceField = 13;
    private const int ResolutionField = 17;
    private const int FileTypeField = 18;
    private const int DubLanguageField = 19;
    private const int LengthField = 21;
    private const int RomajiNameField = 34;
    private const int EpisodeNumberField = 39;
    private const int EpisodeNameField = 40;
    private const int GroupNameField = 45;

    /// <summary>
    ///     Windows' limit on the length of a full path, without the terminating null.
    /// </summary>
    private const int MaxPathLength = 259;

    private const int MaxFilenameLength = 255;

    public AnidbEpisode()
    {
    }

    /// <summary>
    ///     The episode of an AniDB FILE reply, with the reply's file as its first file.
    /// </summary>
    public AnidbEpisode(int anidbId, string[] fileDetails)
    {
        UpdateFromAnidbFileData(anidbId, fileDetails);
    }

    /// <summary>
    ///     Id of the anime the episode belongs to.
    /// </summary>
    public int AnidbId { get; set; }

    public string AnimeTitle { get; set; } = string.Empty;

    /// <summary>
    ///     The episode number as AniDB writes it, with the letter of its type in front for
    ///     episodes that are not regular ones (S1, C2, ...).
    /// </summary>
    public string EpisodeNumber { get; set; } = string.Empty;

    public string EpisodeTitle { get; set; } = string.Empty;

    public List<AnidbFileDetails> Files { get; set; } = [];

    public int Id { get; set; }

    public DateTime? IsDeleted { get; set; }

    public bool IsPlaceholder { get; set; }

    public DateTime LastUpdate { get; set; }

    public DataProviders Provider => DataProviders.Anidb;

    /// <summary>
    ///     The collection file name of one of the episode's files: anime title, episode number and title, group,
    ///     CRC and extension. When the path in the target folder would be too long for Windows, the episode title
    ///     and then the anime title are cut short and end in '…'.
    /// </summary>
    /// <param name="fileId">Position of the file in <see cref="Files" /></param>
    /// <param name="targetFolder">The folder the file goes to</param>
    public string GenerateLimitedFilename(int fileId, string targetFolder)
    {
        var file = Files[fileId];
        var animeTitle = AnimeTitle.RemoveIllegalCharacterForFileName();
        var episodeTitle = EpisodeTitle.RemoveIllegalCharacterForFileName();
        var group = file.SubgroupName.RemoveIllegalCharacterForFileName();
        var suffix = (group.Length > 0 ? $" [{group}]" : string.Empty) +
                     (file.Crc.Length > 0 ? $"[{file.Crc.ToUpperInvariant()}]" : string.Empty) +
                     (file.Extension.Length > 0 ? $".{file.Extension}" : string.Empty);
        var maxLength = Math.Min(MaxFilenameLength, MaxPathLength - Path.Combine(targetFolder, "_").Length + 1);

        string BuildName() => episodeTitle.Length > 0
            ? $"{animeTitle} - {EpisodeNumber} - {episodeTitle}{suffix}"
            : $"{animeTitle} - {EpisodeNumber}{suffix}";

        var excess = BuildName().Length - maxLength;
        if (excess > 0 && episodeTitle.Length > 0)
        {
            var keep = Math.Max(0, episodeTitle.Length - excess - 1);
            excess -= episodeTitle.Length - keep - 1;
            episodeTitle = episodeTitle[..keep] + "…";
        }

        if (excess > 0 && animeTitle.Length > 0)
        {
            animeTitle = animeTitle[..Math.Max(0, animeTitle.Length - excess - 1)] + "…";
        }

        return BuildName();
    }

    /// <summary>
    ///     Takes the episode details of an AniDB FILE reply and adds its file to <see cref="Files" />, or updates the
    ///     listed file with the same ED2K and size.
    /// </summary>
    /// <param name="anidbId">Id of the anime the file belongs to</param>
    /// <param name="fileDetails">The reply's data line split at '|'</param>
    public void UpdateFromAnidbFileData(int anidbId, string[] fileDetails)
    {
        AnidbId = anidbId;
        Id = int.Parse(fileDetails[EpisodeIdField]);
        AnimeTitle = fileDetails[RomajiNameField];
        EpisodeNumber = fileDetails[EpisodeNumberField];
        EpisodeTitle = fileDetails[EpisodeNameField];
        IsPlaceholder = false;
        LastUpdate = DateTime.Now;

        _ = long.TryParse(fileDetails[SizeField], out var size);
        var ed2K = fileDetails[Ed2KField];
        var file = Files.Find(x => x.Ed2K.Equals(ed2K, StringComparison.OrdinalIgnoreCase) && x.Size == size);
        if (file == null)
        {
            file = new AnidbFileDetails();
            Files.Add(file);
        }

        _ = int.TryParse(fileDetails[MyListIdField], out var myListId);
        _ = int.TryParse(fileDetails[StateField], out var state);
        _ = int.TryParse(fileDetails[LengthField], out var length);
        file.AudioLanguage = fileDetails[DubLanguageField];
        file.Crc = fileDetails[CrcField];
        file.Ed2K = ed2K;
        file.Extension = fileDetails[FileTypeField];
        file.FileLength = length;
        file.FileSource = fileDetails[SourceField];
        // State bits 4, 8, 16 and 32 mark versions 2 to 5; a file with none of them is version 1.
        file.FileVersion = (state & 32) != 0 ? "v5"
            : (state & 16) != 0 ? "v4"
            : (state & 8) != 0 ? "v3"
            : (state & 4) != 0 ? "v2"
            : "v1";
        file.MyListId = myListId == 0 ? null : myListId;
        file.Resolution = fileDetails[ResolutionField];
        file.Size = size;
        file.SubgroupName = fileDetails[GroupNameField];
    }
}
