namespace NorveRix.Models.Interfaces;

/// <summary>
///     A payload that identifies its file by fingerprint and size.
/// </summary>
public interface IFingerprintPayload
{
    long FileSize { get; set; }

    string Fingerprint { get; set; }
}
