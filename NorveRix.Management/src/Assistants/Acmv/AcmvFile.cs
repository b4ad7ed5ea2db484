/*
 * Stores one file's hashes, size, location and creation time, filled from an add payload or from
 * JSON.
 */
using NorveRix.Models.Interfaces;

namespace NorveRix.Management.Assistants.Acmv;

public sealed class AcmvFile
{
    /// <summary>
    /// Strings start empty rather than null; AcmvVersion and Size stay 0 and CreationDate null.
    /// </summary>
    public AcmvFile()
    {
        Crc = string.Empty;
        Ed2K = string.Empty;
        Fingerprint = string.Empty;
        Location = string.Empty;
        XxHash = string.Empty;
    }

    public AcmvFile(IFileAddPayload payload)
    {
        // Records built from a payload are always marked version 2.
        AcmvVersion = 2;
        Crc = payload.Crc;
        Ed2K = payload.Ed2K;
        Fingerprint = payload.Fingerprint;
        Location = payload.SourceFilePath;
        Size = payload.FileSize;
        XxHash = payload.XxHash;
        CreationDate = payload.HashLastUpdate;
    }

    public int AcmvVersion { get; set; }

    public string Crc { get; set; }

    public DateTime? CreationDate { get; set; }

    public string Ed2K { get; set; }

    public string Fingerprint { get; set; }

    public string Location { get; set; }

    public long Size { get; set; }

    public string XxHash { get; set; }
}
