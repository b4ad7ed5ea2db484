/*
 * Path helpers that fingerprint a file asynchronously, check a path against a root, return a
 * file's folder and size, and scan a directory for files.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorveRix.Management.Interfaces.Assistants;

public interface IFileAssistant
{
    Task<string> GenerateFingerprintAsync(string filePath);
    bool IsFilePathValid(string path, string rootPath);

    (string FolderPath, long Size) GetFolderAndFileSize(string filePath);

    (bool hasFiles, List<string> files) ScanSource(string directoryPath);
}
