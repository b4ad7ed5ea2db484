using NorveRix.Models.Interfaces;

namespace NorveRix.Models.FileProcessing.Payloads;

/// <summary>
///     The payload of a collection file that is no longer on disk.
/// </summary>
public class FileDeletedPayload : IFileDeletedPayload
{
    public FileDeletedPayload(string sourceFilePath)
    {
        SourceFilePath = sourceFilePath;
    }

    public string Filename => Path.GetFileName(SourceFilePath);

    public string Folder => Path.GetDirectoryName(SourceFilePath) ?? string.Empty;

    public string SourceFilePath { get; }
}
