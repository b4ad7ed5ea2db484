/*
 * Renames a file for an import pipeline ticket, or updates the stored record of a file that was
 * renamed. Update tickets go to the file cache, which renames the stored entry and resolves
 * provider ids through the mapping assistant. Import and Copy tickets must have an existing source
 * file, AniDB details and target details. A name is then generated and the file is renamed inside
 * its own source folder, and the step is refused if that name already exists there or in the
 * target folder. On success the payload's source path points at the renamed file, and any other
 * operation is skipped.
 */
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using VaraniumSharp.Interfaces.Wrappers;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public sealed class FileRenameProcessor : ITicketProcessor
{
    private readonly IFileCache _fileCache;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;
    private readonly IMappingAssistant _mappingAssistant;

    public FileRenameProcessor(ILogger logger, IFileWrapper fileWrapper, IFileCache fileCache,
        IMappingAssistant mappingAssistant)
    {
        _fileWrapper = fileWrapper;
        _fileCache = fileCache;
        _mappingAssistant = mappingAssistant;
        _logger = logger.ForContext<FileRenameProcessor>();
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.RenameFile;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // Update tickets change only the stored file record, Import and Copy tickets rename the
        // file on disk, and every other operation falls through to Skip.
        switch (ticket.Operation)
        {
            case FileOperation.Update:
                if (ticket.Payload is not IRenamedFilePayload renamedPayload)
                    throw new InvalidOperationException(
                        "Ticket payload is not compatible with file renaming");

                return await UpdateRenamedCollectionFileAsync(ticket, renamedPayload);
            case FileOperation.Import:
            case FileOperation.Copy:
                if (ticket.Payload is not IFileAddPayload fileAddPayload)
                    throw new InvalidOperationException(
                        "Ticket payload is not compatible with file renaming");

                // These three checks run in order and the first failure ends the step with Failed.
                // So a missing source file is reported before any missing AniDB or target details.
                if (_fileWrapper.FileExists(fileAddPayload.SourceFilePath) == false)
                {
                    _logger.Warning("Could not locate file {FilePath}. File cannot be renamed",
                        fileAddPayload.SourceFilePath);
                    ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                        "File does not exist");
                    return ProcessingStepStatus.Failed;
                }

                if (fileAddPayload.AnidbFileDetails == null)
                {
                    ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                        "No AniDB file details are available for the file");
                    _logger.Warning(
                        "Payload does not contain AniDB anime details for the file {FilePath}",
                        fileAddPayload.SourceFilePath);
                    return ProcessingStepStatus.Failed;
                }

                if (fileAddPayload.TargetDetails == null)
                {
                    _logger.Warning(
                        "Payload does not contain target details for the file {FilePath}",
                        fileAddPayload.SourceFilePath);
                    ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                        "No target details are available for the file");
                    return ProcessingStepStatus.Failed;
                }

                return RenameFile(ticket, fileAddPayload, fileAddPayload.AnidbFileDetails,
                    fileAddPayload.TargetDetails);
        }

        return ProcessingStepStatus.Skip;
    }

    private bool HandleFileRenaming(ProcessingTicket ticket, string sourcePath, string targetPath,
        string destinationPath)
    {
        // When the new path matches the source ignoring case, and the source path has no '…'
        // character, success is returned without touching the disk. For example, /in/Ep 01.mkv
        // against /in/ep 01.mkv returns true, and the caller still records the step as a rename.
        if (targetPath.Equals(sourcePath, StringComparison.CurrentCultureIgnoreCase) &&
            !sourcePath.Contains('…'))
            return true;

        // A clash with the new name in the source folder or in the target folder stops the rename
        // so no file is overwritten.
        var renamedFileExists = _fileWrapper.FileExists(targetPath);
        var targetExists = _fileWrapper.FileExists(destinationPath);

        if (renamedFileExists || targetExists)
        {
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "Cannot rename the file as the target already exists");
            // The warning names whichever path clashed, and the source-folder path wins when both
            // exist.
            _logger.Warning(
                "Cannot rename {SourceFile} to {TargetFile} as the target already exists",
                sourcePath, renamedFileExists ? targetPath : destinationPath);
            return false;
        }

        // Checked after the clash test, so a missing source whose new name also clashes is
        // reported as a clash.
        if (!_fileWrapper.FileExists(sourcePath))
        {
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "Cannot rename the file as it does not exist");
            _logger.Warning("Cannot rename {SourceFile} as it does not exist", sourcePath);
            return false;
        }

        try
        {
            _logger.Verbose("Renaming {SourceFile} to {TargetFile}", sourcePath, targetPath);
            // The watcher expectation for the new path is registered before the rename so it is in
            // place when the rename happens. The catch block takes it back if the rename throws.
            ticket.ExpectWatcherReport(targetPath, ticket.Root);
            _fileWrapper.RenameFile(sourcePath, targetPath);
            return true;
        }
        catch (Exception e)
        {
            ticket.TakeWatcherReport(targetPath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "An unknown error occured while renaming the file. See log for details");
            _logger.Error(e, "An error occurred while trying to rename {SourceFile} to {TargetFile}",
                sourcePath, targetPath);
            return false;
        }
    }

    private ProcessingStepStatus RenameFile(ProcessingTicket ticket, IFileAddPayload payload,
        AnidbImportFileDetails anidbFileDetails, TargetDetails targetDetails)
    {
        // The generated name is written to targetDetails before any check below, so it stays set
        // even when the step later fails. It is built from the AniDB episode, the file id and the
        // target folder.
        targetDetails.TargetFilename = anidbFileDetails.AnidbEpisode.GenerateLimitedFilename(
            anidbFileDetails.FileId, targetDetails.TargetFolder);

        // The file is renamed in place in its source folder and is not moved here.
        var sourceFolder = Path.GetDirectoryName(payload.SourceFilePath);
        // GetDirectoryName gives null for a root path, which leaves no folder to rename within.
        if (sourceFolder == null)
        {
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "Could not locate source folder");
            return ProcessingStepStatus.Failed;
        }

        // Both paths share the generated name. renamedPath is the new name in the source folder,
        // and destinationPath is the same name in the target folder, which is used only for the
        // clash check.
        var renamedPath = Path.Combine(sourceFolder, targetDetails.TargetFilename);
        var destinationPath = Path.Combine(targetDetails.TargetFolder, targetDetails.TargetFilename);

        var success = HandleFileRenaming(ticket, payload.SourceFilePath, renamedPath, destinationPath);
        if (!success)
            return ProcessingStepStatus.Failed;

        // Later steps read the renamed path from the payload. WasRenamed is also set when
        // HandleFileRenaming returned true without renaming because the names already matched.
        payload.SourceFilePath = renamedPath;
        targetDetails.WasRenamed = true;

        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep,
            "File renamed to " + targetDetails.TargetFilename);
        return ProcessingStepStatus.Success;
    }

    private async Task<ProcessingStepStatus> UpdateRenamedCollectionFileAsync(ProcessingTicket ticket,
        IRenamedFilePayload payload)
    {
        // The cache finds the stored file by fingerprint and size and renames it to the ticket's
        // folder and filename. The callback lets it resolve provider ids for that known file
        // through the mapping assistant, with this ticket and step passed along.
        var updated =
            await _fileCache.RenameExistingFileAsync(payload.Fingerprint, payload.FileSize,
                ticket.Folder, ticket.Filename, async knownFile => await _mappingAssistant
                    .ProviderIdLookupAsync(knownFile, ticket, ProcessorStep).ConfigureAwait(false))
                .ConfigureAwait(false);

        // A false result becomes Failed. Exceptions from the cache or the lookup are not caught
        // here and reach the caller.
        if (updated == false)
        {
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "File entry in the database could not be updated");
            return ProcessingStepStatus.Failed;
        }

        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep,
            "File entry in the database was updated");
        return ProcessingStepStatus.Success;
    }
}
