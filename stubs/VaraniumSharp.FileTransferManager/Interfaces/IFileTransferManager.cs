// Stand-in for VaraniumSharp.FileTransferManager's IFileTransferManager (VaraniumSharp is not served here).
using VaraniumSharp.FileTransferManager.Enumerations;

namespace VaraniumSharp.FileTransferManager.Interfaces;

/// <summary>
///     Copies and moves files, reporting progress as the percentage (0 to 100) of bytes done. An existing target is
///     never replaced.
/// </summary>
public interface IFileTransferManager
{
    Task<TransferResult> CopyWithProgressAsync(string sourcePath, string targetPath, Action<double> progress,
        CancellationToken cancellationToken = default);

    /// <summary>
    ///     Renames the file when source and target share a path root; otherwise copies it and then deletes the source.
    /// </summary>
    Task<TransferResult> MoveWithProgressAsync(string sourcePath, string targetPath, Action<double> progress,
        CancellationToken cancellationToken = default);
}
