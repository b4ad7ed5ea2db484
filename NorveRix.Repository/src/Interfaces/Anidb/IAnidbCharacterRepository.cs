/*
 * An empty interface: the AniDB character repository adds nothing to ICharacterRepository.
 */
using NorveRix.Models.Character;

namespace NorveRix.Repository.Interfaces.Anidb;

public interface IAnidbCharacterRepository : ICharacterRepository<DomainCharacter>
{
}
