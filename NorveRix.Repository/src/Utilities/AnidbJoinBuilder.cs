/*
 * Links AniDB anime, characters and seiyuu the same way. Each static method takes both entities as
 * arguments, builds a join carrying both references and both ids, and adds it to a collection on
 * each side, creating a null collection first.
 */
using NorveRix.Database.Anidb;

namespace NorveRix.Repository.Utilities;

public static class AnidbJoinBuilder
{
    /// <summary>
    /// The role string is stored on the join as given, with no check for null or empty.
    /// </summary>
    public static void BuildAnimeToCharacterJoin(AnidbAnimeStorageModel anime, AnidbCharacterStorageModel character,
        string role)
    {
        var join = new AnidbAnimeToCharacterJoin
        {
            AnidbAnime = anime,
            AnimeId = anime.Id,
            AnidbCharacter = character,
            CharacterId = character.Id,
            Role = role
        };
        
        // Both sides must receive the same join instance so the link reads the same from the anime
        // or from the character.
        anime.CharacterJoins ??= [];
        anime.CharacterJoins.Add(join);
        
        character.AnidbAnimeJoins ??= [];
        character.AnidbAnimeJoins.Add(join);
    }

    public static void BuildAnimeToSeiyuuJoin(AnidbAnimeStorageModel anime, AnidbSeiyuuStorageModel seiyuu)
    {
        var join = new AnidbAnimeToSeiyuuJoin
        {
            AnidbAnime = anime,
            AnidbAnimeId = anime.Id,
            AnidbSeiyuu = seiyuu,
            AnidbSeiyuuId = seiyuu.Id
        };
        
        anime.SeiyuuJoins ??= [];
        anime.SeiyuuJoins.Add(join);
        
        seiyuu.AnidbAnimeJoins ??= [];
        seiyuu.AnidbAnimeJoins.Add(join);
    }

    public static void BuildCharacterToSeiyuuJoin(AnidbCharacterStorageModel character, AnidbSeiyuuStorageModel seiyuu)
    {
        var join = new AnidbCharacterToSeiyuuJoin
        {
            AnidbCharacter = character,
            AnidbCharacterId = character.Id,
            AnidbSeiyuu = seiyuu,
            AnidbSeiyuuId = seiyuu.Id
        };
        
        character.SeiyuuJoins ??= [];
        character.SeiyuuJoins.Add(join);
        
        seiyuu.CharacterJoins ??= [];
        seiyuu.CharacterJoins.Add(join);
    }
}
