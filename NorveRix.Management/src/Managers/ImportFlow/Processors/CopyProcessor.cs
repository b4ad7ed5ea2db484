// CopyProcessor.cs

using System;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using Serilog;
using VaraniumSharp.FileTransferManager.Enumerations;
using VaraniumSharp.FileTransferManager.Interfaces;
using VaraniumSharp.Interfaces.Wrappers;
using IGlobalCache=NorveRix.Management.Interfaces.Caches.IGlobalCache;
using Path=System.IO.Path;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

/// <summary>
/// Implements <see cref="ITicketProcessor"/> to handle file copying.
/// </summary>
public sealed class CopyProcessor : ITicketProcessor
{
    #region Fields
    
    private readonly IMimetoDeletedManager _mimetoDeletedManager;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFileTransferManager _fileTransferManager;
    private readonly IFileWrapper _fileWrapper;
    private readonly IGlobalCache _globalCache;
    private readonly ILogger _logger;

    #endregion
    
    /// <summary>
    /// Stays null until InjectMethods is called. While it is null, CleanEmptyFolders skips cleanup,
    /// HandleFileCopyAsync passes a null target root to the watcher expectation, and
    /// SetupPostCopyHashStep leaves the post-copy hash step unchanged.
    /// </summary>
    private Func<string, Models.Roots.DomainStorageRoot>? _getRootForPathFunc;

    #region External methods

    /// <summary>
    /// Inject the IRootManager.GetRootForPath method
    /// </summary>
    /// <param name="getRootForPath"></param>
    public void InjectMethods(Func<string, Models.Roots.DomainStorageRoot> getRootForPath)
    {
        // Each call replaces the previously injected function, so the most recent injection is
        // what every later ticket uses.
        _getRootForPathFunc = getRootForPath;
    }

    #endregion

    #region Constructor    
    
    /// <summary>
    /// Constructor for the copy processor
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="directoryWrapper"></param>
    /// <param name="fileWrapper"></param>
    /// <param name="globalCache"></param>
    /// <param name="fileTransferManager"></param>
    /// <param name="mimetoDeletedManager"></param>
    public CopyProcessor(ILogger logger, IDirectoryWrapper directoryWrapper, IFileWrapper fileWrapper,
        IGlobalCache globalCache, IFileTransferManager fileTransferManager, IMimetoDeletedManager mimetoDeletedManager)
    {
        _directoryWrapper = directoryWrapper;
        _fileWrapper = fileWrapper;
        _globalCache = globalCache;
        _fileTransferManager = fileTransferManager;
        _mimetoDeletedManager = mimetoDeletedManager;
        // ForContext tags every entry from this logger with the CopyProcessor source context, so
        // log output can be filtered per processor.
        _logger = logger.ForContext<CopyProcessor>();
    }

    #endregion

    /// <summary>
    /// Used as the step tag on every ticket log entry this processor writes.
    /// </summary>
    public FileProcessingStep ProcessorStep => FileProcessingStep.Copy;

    /// <summary>
    /// Processes the copying logic of the ticket and returns a result
    /// </summary>
    /// <param name="ticket"></param>
    /// <exception cref="InvalidOperationException"></exception>
    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // A payload of the wrong kind throws instead of returning Failed, because it means the
        // ticket was routed to this processor wrongly rather than that the file failed.
        if (ticket.Payload is not IFileAddPayload payload)
        {
            throw new InvalidOperationException("Ticket payload is not compatible with FileCopy");
        }

        // The three detail checks run in a fixed order and only the first missing one is reported.
        // All of them return Failed before anything on disk is touched.
        if (payload.TargetDetails == null)
        {
            _logger.Warning("TargetDetails is empty for {FilePath}", payload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "TargetDetails for payload is empty");
            return ProcessingStepStatus.Failed;
        }

        if(payload.AnidbFileDetails == null)
        {
            _logger.Warning("AnidbFileDetails is empty for {FilePath}", payload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "AnidbFileDetails is empty");
            return ProcessingStepStatus.Failed;
        }

        if (payload.ProviderDetails == null)
        {
            _logger.Warning("Provider details is empty for {FilePath}", payload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "ProviderDetails is empty");
            return ProcessingStepStatus.Failed;
        }
        
        // The target folder is created before the existence check and the transfer, so it can
        // remain even when the step later returns Feedback or Failed.
        _directoryWrapper.CreateDirectory(payload.TargetDetails.TargetFolder);

        return await RegularFileCopyAsync(ticket, payload, payload.AnidbFileDetails, payload.ProviderDetails, payload.TargetDetails)
            .ConfigureAwait(false);
    }

    #region Methods

    /// <summary>
    /// Any exception is caught and logged here, and the ticket gets a Failed entry. The method
    /// returns nothing, so a cleanup problem never changes the outcome of a transfer that already
    /// succeeded.
    /// </summary>
    private void CleanEmptyFolders(ProcessingTicket ticket, IFileAddPayload payload)
    {
        try
        {
            ticket.Log.AddEntry(OperationState.InProgress, ProcessorStep, "Checking if empty folders need to be cleared");
            // Delete empty subdirectories as long It's not on the same root as we are talking about the DropZone
            var root = _getRootForPathFunc?.Invoke(payload.SourceFilePath);
            // The folder gets a trailing separator so it can be compared with root.Directory. For
            // example, on Windows "D:\Drop\Show\ep1.mkv" becomes "D:\Drop\Show\", which matches
            // only a root whose Directory is stored in exactly that form.
            var sourceFolder = $"{Path.GetDirectoryName(payload.SourceFilePath)}{Path.DirectorySeparatorChar}";
            // An unknown root, whether no function was injected or the function returned null,
            // counts as a match, so cleanup is skipped rather than run against an unidentified
            // folder.
            var sourceFolderMatchesRoot = root?.Directory.Equals(sourceFolder) ?? true;
            if (sourceFolderMatchesRoot)
            {
                return;
            }
            
            // Only empty subdirectories of the source folder are removed; the null-forgiving
            // operator assumes SourceFilePath has a directory part.
            _directoryWrapper.DeleteEmptySubDirectories(Path.GetDirectoryName(payload.SourceFilePath)!);
            ticket.Log.AddEntry(OperationState.InProgress, ProcessorStep, "Completed folder cleanup");
            
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while trying to clean up empty folders from {SourcePath}",
                Path.GetDirectoryName(payload.SourceFilePath));
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "An error occurred while trying to clean up folders");
        }
    }
    
    /// <summary>
    /// Returns true only when the move or copy itself succeeded. Failing to move the source into
    /// _mimetoDeleted after a copy downgrades to a warning and still returns true.
    /// </summary>
    private async Task<bool> HandleFileCopyAsync(ProcessingTicket ticket, Models.Interfaces.IFileAddPayload payload, Models.FileProcessing.Payloads.Components.TargetDetails targetDetails)
    {
        TransferResult result;
        // The watchers report the file new at the target and, when it leaves another root, gone from
        // the source: both are the flow's own. A move within one root is reported once, as a rename.
        var targetRoot = _getRootForPathFunc?.Invoke(targetDetails.GetTargetPath());
        // Expectations are registered before the transfer starts, so the watcher events the
        // transfer itself triggers can be recognised as this ticket's own.
        ticket.ExpectWatcherReport(targetDetails.GetTargetPath(), targetRoot);
        // Roots are compared by Id. When both are null, the ids are equal and no source
        // expectation is added.
        if (targetRoot?.Id != ticket.Root?.Id)
        {
            ticket.ExpectWatcherReport(payload.SourceFilePath, ticket.Root);
        }

        // A move is only attempted when source and target share a path root. Across roots the file
        // is copied, and the source is then sent to _mimetoDeleted instead of being deleted outright.
        if (Path.GetPathRoot(payload.SourceFilePath) == Path.GetPathRoot(targetDetails.GetTargetPath()))
        {
            // The transfer manager reports progress through the payload's CopyProgress.Update
            // callback.
            result = await _fileTransferManager.MoveWithProgressAsync(payload.SourceFilePath, targetDetails.GetTargetPath(),
                payload.CopyProgress.Update).ConfigureAwait(false);
            if (result == TransferResult.Success)
            {
                _logger.Debug("Moved {SourcePath} to {TargetPath}", payload.SourceFilePath, targetDetails.GetTargetPath());
                ticket.Log.AddEntry(OperationState.InProgress, ProcessorStep, "Moved file to target folder");
            }
        }
        else
        {
            // A copy leaves the source in place; it is dealt with only after the copy succeeds.
            result =  await _fileTransferManager.CopyWithProgressAsync(payload.SourceFilePath, targetDetails.GetTargetPath(), payload.CopyProgress.Update).ConfigureAwait(false);
            if (result == TransferResult.Success)
            {
                // The source is moved into _mimetoDeleted with reason DropZone rather than
                // deleted, so the original is still kept after the copy.
                var move = await _mimetoDeletedManager.MoveFileToMimetoDeletedAsync(payload.SourceFilePath,
                    MimetoDeletedReason.DropZone).ConfigureAwait(false);
                _logger.Debug("Copied {SourcePath} to {TargetPath} and erased it from the DropZone", payload.SourceFilePath, targetDetails.GetTargetPath());
                ticket.Log.AddEntry(OperationState.InProgress, ProcessorStep, "Copied file to target folder");
                if(!move)
                {
                    // The source stayed where it was, so its expected watcher report is taken back
                    // from the ticket.
                    ticket.TakeWatcherReport(payload.SourceFilePath);
                    ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "File could not be moved to the _mimetoDeleted folder");
                }
            }
        }
        
        // Check result
        if (result != TransferResult.Success)
        {
            // On a failed transfer, both paths are taken back from the ticket's expected watcher
            // reports.
            ticket.TakeWatcherReport(targetDetails.GetTargetPath());
            ticket.TakeWatcherReport(payload.SourceFilePath);
            _logger.Error("{FileOperation} on {SourcePath} failed.", payload.SourceFilePath,
                targetDetails.GetTargetPath());
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "File move failed");
            return false;
        }

        // Cleanup runs only after a successful transfer, when the source file is no longer in its
        // folder.
        CleanEmptyFolders(ticket, payload);

        return true;
    }

    private async Task<ProcessingStepStatus> RegularFileCopyAsync(ProcessingTicket ticket,
        IFileAddPayload payload, Models.FileProcessing.Payloads.Components.AnidbImportFileDetails anidbImportFileDetails, Models.FileProcessing.Payloads.Components.ProviderAnimeDetails providerAnimeDetails, Models.FileProcessing.Payloads.Components.TargetDetails targetDetails)
    {
        // An existing target returns Feedback instead of Failed, and no transfer is attempted, so
        // the file already at the target is never overwritten.
        if (_fileWrapper.FileExists(targetDetails.GetTargetPath()))
        {
            _logger.Warning("File {TargetPath} already exists, cannot copy {FilePath} to it.",
                targetDetails.GetTargetPath(), payload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "File already exists in target location.");

            return ProcessingStepStatus.Feedback;
        }

        // The try covers the transfer, the cache registration and the hash step setup; any
        // exception from them ends in the Failed return at the bottom.
        try
        {
            if(!await HandleFileCopyAsync(ticket, payload, targetDetails).ConfigureAwait(false))
            {
                return ProcessingStepStatus.Failed;
            }

            // Add to the guaranteeList so, if there are duplicate files for IO to process, Mimeto won't try to process them again
            (var success, var failureMessage) =
                await _globalCache.AddFileToCollectionAsync(payload, anidbImportFileDetails, targetDetails, providerAnimeDetails.AnimeId)
                    .ConfigureAwait(false);
            
            // At this point the file has already reached the target, so a failed cache write
            // returns Failed with the file left at its new location.
            if (!success)
            {
                _logger.Error("An error occured while trying to save {FilePath} to the database", failureMessage);
                ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, failureMessage);
                return ProcessingStepStatus.Failed;
            }

            // Runs only after both the transfer and the cache registration have succeeded.
            SetupPostCopyHashStep(ticket, payload);

            ticket.Log.AddEntry(OperationState.Success, ProcessorStep, "File move completed");
            return ProcessingStepStatus.Success;
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occured trying to copy file {FilePath} to {SourceFolder}",
                payload.SourceFilePath, targetDetails.TargetFolder);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, e.Message);
        }

        // Reached only through the catch block.
        return ProcessingStepStatus.Failed;
    }
    
    private void SetupPostCopyHashStep(ProcessingTicket ticket, IFileAddPayload payload)
    {
        // The root is looked up from the source path, not the target path.
        var root = _getRootForPathFunc?.Invoke(payload.SourceFilePath);
        if(root== null) {return;}

        // Either condition schedules the hash step. For example, HashUpdateMethod "Calculated" on
        // a non-Secondary root gives Waiting; any other method on a non-Secondary root gives Skip;
        // a Secondary root gives Waiting whatever the method.
        if (payload.HashUpdateMethod is "Calculated" || root.RootType == RootType.Secondary)
        {
            ticket.Steps.CalculateHashPostCopy = ProcessingStepStatus.Waiting;
        }
        else
        {
            ticket.Steps.CalculateHashPostCopy = ProcessingStepStatus.Skip;
        }
    }

    #endregion

}
