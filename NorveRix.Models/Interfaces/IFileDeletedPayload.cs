namespace NorveRix.Models.Interfaces;

/// <summary>
///     The payload of a collection file that is no longer on disk.
/// </summary>
public interface IFileDeletedPayload
{
    string Filename { get; }

    string Folder { get; }

    string SourceFilePath { get; }
}
