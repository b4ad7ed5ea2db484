// Stand-in for VaraniumSharp.FileTransferManager's file transfer implementation (VaraniumSharp is not served here).
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.FileTransferManager.Enumerations;
using VaraniumSharp.FileTransferManager.Interfaces;

namespace VaraniumSharp.FileTransferManager.Managers;

[AutomaticContainerRegistration(typeof(IFileTransferManager), ServiceReuse.Singleton)]
public sealed class FileTransferManager : IFileTransferManager
{
    private const int BufferSize = 1024 * 1024;

    private readonly ILogger _logger = Log.ForContext<FileTransferManager>();

    public async Task<TransferResult> CopyWithProgressAsync(string sourcePath, string targetPath,
        Action<double> progress, CancellationToken cancellationToken = default)
    {
        var targetCreated = false;
        try
        {
            await using var source = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read,
                BufferSize, true);
            await using (var target = new FileStream(targetPath, FileMode.CreateNew, FileAccess.Write, FileShare.None,
                             BufferSize, true))
            {
                targetCreated = true;
                var buffer = new byte[BufferSize];
                long copied = 0;
                int read;
                while ((read = await source.ReadAsync(buffer, cancellationToken).ConfigureAwait(false)) > 0)
                {
                    await target.WriteAsync(buffer.AsMemory(0, read), cancellationToken).ConfigureAwait(false);
                    copied += read;
                    progress(source.Length == 0 ? 100 : copied * 100d / source.Length);
                }
            }

            File.SetLastWriteTimeUtc(targetPath, File.GetLastWriteTimeUtc(sourcePath));
            progress(100);
            return TransferResult.Success;
        }
        catch (OperationCanceledException)
        {
            _logger.Information("Copy of {SourcePath} to {TargetPath} was cancelled", sourcePath, targetPath);
            DeletePartialTarget(targetCreated, targetPath);
            return TransferResult.Cancelled;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Copy of {SourcePath} to {TargetPath} failed", sourcePath, targetPath);
            DeletePartialTarget(targetCreated, targetPath);
            return TransferResult.Failed;
        }
    }

    public async Task<TransferResult> MoveWithProgressAsync(string sourcePath, string targetPath,
        Action<double> progress, CancellationToken cancellationToken = default)
    {
        if (string.Equals(Path.GetPathRoot(Path.GetFullPath(sourcePath)), Path.GetPathRoot(Path.GetFullPath(targetPath)),
                StringComparison.OrdinalIgnoreCase))
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                File.Move(sourcePath, targetPath, false);
                progress(100);
                return TransferResult.Success;
            }
            catch (OperationCanceledException)
            {
                return TransferResult.Cancelled;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Move of {SourcePath} to {TargetPath} failed", sourcePath, targetPath);
                return TransferResult.Failed;
            }
        }

        var result = await CopyWithProgressAsync(sourcePath, targetPath, progress, cancellationToken)
            .ConfigureAwait(false);
        if (result != TransferResult.Success)
        {
            return result;
        }

        try
        {
            File.Delete(sourcePath);
            return TransferResult.Success;
        }
        catch (Exception e)
        {
            // The copy is removed again so a failed move leaves only the source.
            _logger.Error(e, "{SourcePath} was copied to {TargetPath} but could not be deleted", sourcePath, targetPath);
            DeletePartialTarget(true, targetPath);
            return TransferResult.Failed;
        }
    }

    private void DeletePartialTarget(bool targetCreated, string targetPath)
    {
        if (!targetCreated)
        {
            return;
        }

        try
        {
            File.Delete(targetPath);
        }
        catch (Exception e)
        {
            _logger.Warning(e, "Could not remove the partial copy {TargetPath}", targetPath);
        }
    }
}
