using NorveRix.Models.Anime;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     A stored character, with the anime it appears in.
/// </summary>
public interface ICharacterStorageEntity : IDatabaseEntity
{
    List<DomainOgraphyEntry> Animeography { get; }
}
