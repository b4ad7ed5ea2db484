namespace NorveRix.Models.Enumerations;

/// <summary>
///     What an AniDB vote is cast on, as the VOTE command numbers it.
/// </summary>
public enum AnidbVoteType
{
    Anime = 1
}
