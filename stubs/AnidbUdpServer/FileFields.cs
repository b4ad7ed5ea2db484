// Stand-in for AniDB's FILE reply layout: which field each bit of the fmask and amask asks for, in the order the reply lists them.
namespace AnidbUdpServer;

/// <summary>
///     One entry per bit, from the first byte's highest bit down. A null name marks an unused or retired bit, which
///     adds no field. Names starting with "myList" come from the user's mylist entry, not from the file.
/// </summary>
public static class FileFields
{
    public static readonly (string? Name, bool IsNumber)[] FMask =
    [
        (null, false), ("aid", true), ("eid", true), ("gid", true), ("myListId", true), ("otherEpisodes", false), ("isDeprecated", true), ("state", true),
        ("size", true), ("ed2k", false), ("md5", false), ("sha1", false), ("crc32", false), (null, false), ("colourDepth", false), (null, false),
        ("quality", false), ("source", false), ("audioCodec", false), ("audioBitrate", false), ("videoCodec", false), ("videoBitrate", true), ("resolution", false), ("fileType", false),
        ("dubLanguage", false), ("subLanguage", false), ("length", true), ("description", false), ("airedDate", true), (null, false), (null, false), ("fileName", false),
        ("myListState", true), ("myListFileState", true), ("myListViewed", true), ("myListViewDate", true), ("myListStorage", false), ("myListSource", false), ("myListOther", false), (null, false)
    ];

    public static readonly (string? Name, bool IsNumber)[] AMask =
    [
        ("episodes", true), ("highestEpisode", true), ("year", false), ("type", false), ("relatedAids", false), ("relatedAidTypes", false), ("categories", false), (null, false),
        ("romajiName", false), ("kanjiName", false), ("englishName", false), ("otherName", false), ("shortNames", false), ("synonyms", false), (null, false), (null, false),
        ("episodeNumber", false), ("episodeName", false), ("episodeRomajiName", false), ("episodeKanjiName", false), ("episodeRating", true), ("episodeVotes", true), (null, false), (null, false),
        ("groupName", false), ("groupShortName", false), (null, false), (null, false), (null, false), (null, false), (null, false), ("animeUpdated", true)
    ];

    /// <summary>
    ///     The fields a hexadecimal mask asks for, in reply order.
    /// </summary>
    public static IEnumerable<(string Name, bool IsNumber)> Selected((string? Name, bool IsNumber)[] fields, string hexMask)
    {
        var mask = Convert.FromHexString(hexMask);
        for (var bit = 0; bit < fields.Length && bit / 8 < mask.Length; bit++)
        {
            if ((mask[bit / 8] & (0x80 >> (bit % 8))) != 0 && fields[bit].Name is { } name)
            {
                yield return (name, fields[bit].IsNumber);
            }
        }
    }
}
