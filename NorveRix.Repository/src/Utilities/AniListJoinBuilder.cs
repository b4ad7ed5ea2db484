/*
 * Wires AniList anime, characters, seiyuu and episode screening dates together in memory. Each
 * extension method builds one join entity holding both navigation references and both ids, then
 * attaches it to the matching collection on each side, creating that collection first if it is
 * null. No method checks for an existing link, so calling one twice for the same pair adds a
 * second join.
 */
using NorveRix.Database.AniList;
using NorveRix.Models.Enumerations;

namespace NorveRix.Repository.Utilities;

public static class AniListJoinBuilder
{
    /// <summary>
    /// The ids are copied at the moment of the call, so the join holds whatever Id each entity has
    /// at that time.
    /// </summary>
    public static void BuildAnimeToCharacterJoin(this AniListAnimeStorageModel anime, AniListCharacterStorageModel character,
        string role)
    {
        var join = new AniListAnimeToCharacterJoin
        {
            AniListAnime = anime,
            AnimeId = anime.Id,
            AniListCharacter = character,
            CharacterId = character.Id,
            Role = role
        };
        
        anime.CharacterJoins ??= [];
        anime.CharacterJoins.Add(join);
        
        character.AniListAnimeJoins ??= [];
        character.AniListAnimeJoins.Add(join);
    }
    
    public static void BuildAnimeToScreeningDateBridge(this AniListAnimeStorageModel anime, EpisodeScreeningDateStorageModel screeningDate)
    {
        var join = new EpisodeToAnimeBridge
        {
            Provider = DataProviders.AniList,
            AniListAnimeStorageModel = anime,
            AniListAnimeId = anime.Id,
            EpisodeScreeningDate = screeningDate
        };
        anime.EpisodeBridge ??= [];
        anime.EpisodeBridge.Add(join);
        
        // The date keeps any bridge it already has while the anime still gets the new one, so
        // after a second call the anime's list can hold a bridge that the date does not point to.
        screeningDate.EpisodeToAnime ??= join;
    }

    public static void BuildAnimeToSeiyuuJoin(this AniListAnimeStorageModel anime, AniListSeiyuuStorageModel seiyuu)
    {
        var join = new AniListAnimeToSeiyuuJoin
        {
            AniListAnime = anime,
            AniListAnimeId = anime.Id,
            AniListSeiyuu = seiyuu,
            AniListSeiyuuId = seiyuu.Id
        };
        
        anime.SeiyuuJoins ??= [];
        anime.SeiyuuJoins.Add(join);
        
        seiyuu.AniListAnimeJoins ??= [];
        seiyuu.AniListAnimeJoins.Add(join);
    }

    public static void BuildCharacterToSeiyuuJoin(this AniListCharacterStorageModel character, AniListSeiyuuStorageModel seiyuu)
    {
        var join = new AniListCharacterToSeiyuuJoin
        {
            AniListCharacter = character,
            AniListCharacterId = character.Id,
            AniListSeiyuu = seiyuu,
            AniListSeiyuuId = seiyuu.Id
        };
        
        character.SeiyuuJoins ??= [];
        character.SeiyuuJoins.Add(join);
        
        seiyuu.CharacterJoins ??= [];
        seiyuu.CharacterJoins.Add(join);
    }
}
