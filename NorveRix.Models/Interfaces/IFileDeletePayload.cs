namespace NorveRix.Models.Interfaces;

/// <summary>
///     The payload of a collection file that is to be removed from disk and from the collection.
/// </summary>
public interface IFileDeletePayload : IFileDeletedPayload;
