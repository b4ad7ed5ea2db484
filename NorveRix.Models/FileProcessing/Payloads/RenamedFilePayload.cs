using NorveRix.Models.Interfaces;

namespace NorveRix.Models.FileProcessing.Payloads;

/// <summary>
///     The payload of a collection file that was found under a new name; the fingerprint step fills it in.
/// </summary>
public sealed class RenamedFilePayload : IRenamedFilePayload
{
    public long FileSize { get; set; }

    public string Fingerprint { get; set; } = string.Empty;
}
