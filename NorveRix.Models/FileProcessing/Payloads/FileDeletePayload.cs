using NorveRix.Models.Interfaces;

namespace NorveRix.Models.FileProcessing.Payloads;

/// <summary>
///     The payload of a collection file that is to be removed from disk and from the collection.
/// </summary>
public sealed class FileDeletePayload : FileDeletedPayload, IFileDeletePayload
{
    public FileDeletePayload(string sourceFilePath) : base(sourceFilePath)
    {
    }
}
