namespace NorveRix.Models.Interfaces;

/// <summary>
///     An entry that is stored in the database under an Id.
/// </summary>
public interface IDatabaseEntity
{
    int Id { get; set; }
}
