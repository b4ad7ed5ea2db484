/*
 * An empty interface: the AniList character repository adds nothing to ICharacterRepository.
 */
using NorveRix.Models.Character;

namespace NorveRix.Repository.Interfaces.AniList;

public interface IAniListCharacterRepository : ICharacterRepository<DomainCharacter>
{
}
