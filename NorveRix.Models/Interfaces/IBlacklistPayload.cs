namespace NorveRix.Models.Interfaces;

/// <summary>
///     The payload of a file that is moved away because it is blacklisted.
/// </summary>
public interface IBlacklistPayload;
