namespace NorveRix.Models.Interfaces;

/// <summary>
///     The payload of a collection file that was found under a new name.
/// </summary>
public interface IRenamedFilePayload : IFingerprintPayload;
