using NorveRix.Models.Interfaces;

namespace NorveRix.Models.FileProcessing.Payloads;

/// <summary>
///     The payload of a file that is moved away because it is blacklisted.
/// </summary>
public sealed class BlacklistPayload : IBlacklistPayload;
