/*
 * Six extension methods each flatten a sequence of anime, characters or seiyuu into the Ids of the
 * linked entries of another kind, dropping repeats.
 */
using NorveRix.Models.Anime;
using NorveRix.Models.Character;
using NorveRix.Models.Seiyuu;

namespace NorveRix.Models.ExtensionMethods;

/// <summary>
///     Collects the distinct Ids of the entries that anime, characters and seiyuu refer to.
/// </summary>
public static class DomainModelIdExtensions
{
    public static List<int> GetAnimeIds(this IEnumerable<DomainCharacter> characters)
    {
        // Distinct keeps the first occurrence of each Id in the order met, so two characters from
        // the same anime give that anime's Id once; an empty sequence yields an empty list.
        return characters.SelectMany(x => x.Animeography).Select(x => x.Id).Distinct().ToList();
    }

    public static List<int> GetAnimeIds(this IEnumerable<DomainSeiyuu> seiyuu)
    {
        // The Ids come from the role entries themselves, so a seiyuu with several roles in one
        // anime adds it once.
        return seiyuu.SelectMany(x => x.Roles).Select(x => x.AnimeId).Distinct().ToList();
    }

    public static List<int> GetCharacterIds(this IEnumerable<DomainAnime> anime)
    {
        return anime.SelectMany(x => x.Characters).Select(x => x.Id).Distinct().ToList();
    }

    public static List<int> GetCharacterIds(this IEnumerable<DomainSeiyuu> seiyuu)
    {
        return seiyuu.SelectMany(x => x.Roles).Select(x => x.CharacterId).Distinct().ToList();
    }

    public static List<int> GetSeiyuuIds(this IEnumerable<DomainAnime> anime)
    {
        // Goes two levels down, from each anime to its characters and then to their seiyuu, so a
        // seiyuu voicing several characters is listed once.
        return anime.SelectMany(x => x.Characters).SelectMany(x => x.Seiyuu).Select(x => x.Id).Distinct().ToList();
    }

    public static List<int> GetSeiyuuIds(this IEnumerable<DomainCharacter> characters)
    {
        return characters.SelectMany(x => x.Seiyuu).Select(x => x.Id).Distinct().ToList();
    }
}
