using NorveRix.Models.Files;

namespace NorveRix.Models.FileProcessing;

/// <summary>
///     A collection file with the same fingerprint and size as a file being imported.
/// </summary>
public sealed class DuplicateFile
{
    public DuplicateFile(DomainUserFileModel file)
    {
        FileCrc = file.FileCrc;
    }

    /// <summary>
    ///     Set when the CRC in the imported file's name equals this file's CRC.
    /// </summary>
    public bool ExactMatch { get; set; }

    public string FileCrc { get; }
}
