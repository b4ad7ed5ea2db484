/*
 * Links an anime Id to a character Id with a role text, which starts empty rather than null.
 */
namespace NorveRix.Database.ProviderBase;

public abstract class AnimeToCharacterJoinBase
{
    protected AnimeToCharacterJoinBase()
    {
        Role = string.Empty;
    }

    public int AnimeId { get; set; }

    public int CharacterId { get; set; }

    public string Role { get; set; }
}
