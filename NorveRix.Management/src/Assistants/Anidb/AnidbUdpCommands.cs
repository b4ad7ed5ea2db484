/*
 * Builds AniDB UDP command strings as a command word followed by key=value pairs joined with '&',
 * inserting the given values as they are.
 */
using System.Text;
using NorveRix.Models.Enumerations;

namespace NorveRix.Management.Assistants.Anidb;

internal static class AnidbUdpCommands
{
    private const int ProtoVer = 3;
    private const string Client = "YOUR_ANIDB_CLIENT";
    private const int ClientVer = 1;
    private const string FMask = "7BF8FBF8FC";
    private const string AMask = "F0ECFCC1";
    private const string FMaskNone = "00000000";
    private const string AMaskNone = "00000000";

    /// <summary>
    /// Example: size 100, ed2k "abc", edit null, watched null, timestamp 0 gives "MYLISTADD
    /// size=100&amp;ed2k=abc&amp;state=…&amp;viewed=0&amp;viewdate=0", with state as the enum's
    /// integer.
    /// </summary>
    public static string AddToList(long size, string ed2K, bool? edit, AnidbUdpFileState state, bool? watched, long timeStamp)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append($"MYLISTADD size={size}&ed2k={ed2K}");
        // The edit flag is added only when edit is true; null or false leave it out.
        if (edit == true)
        {
            sb.Append("&edit=1");
        }

        sb.Append($"&state={(int)state}");
        // Null counts as not watched, so viewed is 1 only for true.
        sb.Append($"&viewed={Convert.ToInt32(watched == true)}");
        sb.Append($"&viewdate={timeStamp}");

        return sb.ToString();
    }

    public static string AuthUser(string username, string password)
    {
        return $"AUTH user={username}&pass={password}&protover={ProtoVer}&client={Client}&clientver={ClientVer}&enc=UTF8";
    }

    public static string FileDetails(long size, string ed2K)
    {
        return $"FILE size={size}&ed2k={ed2K}&fmask={FMask}&amask={AMask}";
    }

    public static string FileDetailsAMask(long size, string ed2K)
    {
        // Zero file mask with the full anime mask asks for anime fields only; FileDetailsFMask
        // below does the reverse.
        return $"FILE size={size}&ed2k={ed2K}&fmask={FMaskNone}&amask={AMask}";
    }

    public static string FileDetailsFMask(long size, string ed2K)
    {
        return $"FILE size={size}&ed2k={ed2K}&fmask={FMask}&amask={AMaskNone}";
    }

    public static string Vote(AnidbVoteType type, int entryId, int voteValue)
    {
        return $"VOTE type={(int)type}&id={entryId}&value={voteValue}";
    }
}
