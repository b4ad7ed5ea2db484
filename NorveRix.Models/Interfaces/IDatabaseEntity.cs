using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.Interfaces;

/// <summary>
///     An entry that is stored in the database under an Id.
/// </summary>
public interface IDatabaseEntity : IEntity
{
    new int Id { get; set; }
}
