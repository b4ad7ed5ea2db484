/*
 * Holds nullable last-update timestamps for AniDB and AniList data and image sets, plus one flag,
 * as plain settable properties with no logic of their own.
 */
namespace NorveRix.Settings.BatchRetrieval;

public sealed class BatchRetrievalOptions
{
    public DateTime? AnidbAnimeImagesLastUpdate    { get; set; }

    /// <summary>
    /// The only option that is not a timestamp, and nothing in this class reads or acts on it.
    /// </summary>
    public bool AnidbAnimeImagesRebuildContainer { get; set; }

    public DateTime? AnidbAnimeLastUpdate           { get; set; }
    public DateTime? AnidbCharacterImagesLastUpdate { get; set; }
    public DateTime? AnidbSeiyuuImagesLastUpdate    { get; set; }
    public DateTime? AnidbTitlesLastUpdate          { get; set; }
    public DateTime? AniListAnimeImageLastUpdate    { get; set; }
    public DateTime? AniListAnimeLastUpdate         { get; set; }
    public DateTime? AniListCharacterImageLastUpdate { get; set; }
    public DateTime? AniListCharacterLastUpdate { get; set; }
    public DateTime? AniListMappingLastUpdate { get; set; }
    public DateTime? AniListSeiyuuImageLastUpdate { get; set; }
    public DateTime? AniListSeiyuuLastUpdate { get; set; }

    /// <summary>
    /// Static, so the name can be read without an instance; note it ends in Settings while the
    /// class ends in Options.
    /// </summary>
    public static string SettingName => "BatchRetrievalSettings";
}
