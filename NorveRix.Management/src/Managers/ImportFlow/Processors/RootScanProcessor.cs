/*
 * Scans a storage root and sorts the file paths it finds into the lists on the ticket's
 * RootScanPayload. The scan runs only if the root is present, online and its token has not been
 * cancelled. For drop-zone roots, every enumerated file is either added or blacklisted according
 * to a marker in its path. For other roots, disk paths are compared with the files the cache holds
 * for that root. Exact path matches are settled first, then fingerprint matching sorts the
 * remaining disk files into renames or new files, and cached files still unmatched become
 * removals. The root's ScanToolTip is updated at each stage as progress text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads;
using NorveRix.Models.Roots;
using Serilog;
using VaraniumSharp.Interfaces.Wrappers;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

/// <summary>
/// Scan a given root for all files in the file system.
/// </summary>
public sealed class RootScanProcessor : ITicketProcessor
{
    private readonly IFileAssistant _fileAssistant;
    private readonly IFileCache _fileCache;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;

    public RootScanProcessor(IFileAssistant fileAssistant, ILogger logger, IFileCache fileCache, IFileWrapper fileWrapper)
    {
        _fileAssistant = fileAssistant;
        _logger = logger;
        _fileCache = fileCache;
        _fileWrapper = fileWrapper;
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.RootScan;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        ticket.SetStepStatus(ProcessorStep, ProcessingStepStatus.InProgress);
        var root = ticket.Root;
        // A missing root and an offline root are handled alike. The log falls back to
        // StaticStrings.Unknown when there is no root to name.
        if (root is null || root.Status is RootStatus.Offline)
        {
            ticket.Log.AddEntry(OperationState.Debug, ProcessorStep, "Root is offline");
            _logger.Warning("Root {RootPath} is offline, cannot run RootScan",
                root?.Directory ?? StaticStrings.Unknown);
            return ProcessingStepStatus.Failed;
        }

        // The root carries its own token, which is checked once here and again for every file
        // inside the rename/new-file loop.
        var rootToken = root.CancellationToken;

        if (rootToken.IsCancellationRequested)
        {
            ticket.Log.AddEntry(OperationState.Debug, ProcessorStep, "Root is disabled");
            _logger.Information("Root {RootPath} is disabled", root.Directory);
            return ProcessingStepStatus.Failed;
        }

        if (ticket.Payload is not RootScanPayload rootPayload)
        {
            throw new InvalidOperationException("Payload is not a RootScan payload. Cannot process");
        }

        // ScanInProgress is set before either scan path runs and cleared after it returns, whether
        // the result is success or failure.
        root.ScanInProgress = true;
        root.ScanToolTip = "Enumerating files";

        bool success;
        // Drop zones skip the cache comparison entirely, so they never produce renames or
        // removals.
        if (root.RootType == RootType.DropZone)
        {
            success = ScanDropZone(ticket, rootPayload, root);
        }
        else
        {
            success = await CheckRootFilesAsync(ticket, rootPayload, root, rootToken);
        }

        root.ScanInProgress = false;
        return success ? ProcessingStepStatus.Success : ProcessingStepStatus.Failed;
    }


    private async Task<bool> CheckForMissingFilesAsync(ProcessingTicket ticket, RootScanPayload rootPayload,
        DomainStorageRoot root, List<string> files, CancellationToken cancellationToken)
    {
        root.ScanToolTip = "Processing files: Checking for valid files";
        var rootDbFiles = await _fileCache.GetAllFilesOnRootAsync(root).ConfigureAwait(false);
        ticket.Log.AddEntry(OperationState.Information, ProcessorStep,
            $"Found {rootDbFiles.Count} files in the database for the Root");

        _logger.Information("Root {RootPath} - Type {RootType} contains {RootItems} files in the database",
            root.Directory, root.RootType, rootDbFiles.Count);
        // Example: the cache holds A, B and C, and the disk lists A, B and D. A and B count as
        // present; rootDbFiles is left with C and files is left with D.
        var removableFiles = rootDbFiles.Where(x => files.Contains(Path.Combine(x.Folder, x.Filename)))
            .ToList();
        // Records are removed by reference, so only the exact matched instances leave rootDbFiles.
        rootDbFiles.RemoveAll(x => removableFiles.Contains(x));
        ticket.Log.AddEntry(OperationState.Information, ProcessorStep,
            $"Found {removableFiles.Count} files in the database that are present on the Root");
        _logger.Information("Root {RootPath} contained {ValidFiles} out of a total of {TotalFiles}", root.Directory,
            removableFiles.Count,
            files.Count);

        root.ScanToolTip = $"Valid files: {removableFiles.Count} of {files.Count}";

        var rmFiles = removableFiles.Select(x => Path.Combine(x.Folder, x.Filename)).ToList();
        files.RemoveAll(rmFiles.Contains);

        // Rename detection must run before removals are decided, because it takes renamed records
        // out of rootDbFiles. If it ran later, those files would also be queued for removal.
        if (!await CheckForNewAndRenamedFilesOnRootAsync(ticket, rootPayload, root, rootDbFiles, files, cancellationToken)
                .ConfigureAwait(false))
        {
            return false;
        }

        if (rootDbFiles.Count == 0)
        {
            return true;
        }

        _logger.Information(
            "After accounting for files on Root {RootPath}, there are {FileCount} files that are unaccounted for in the database",
            root.Directory, rootDbFiles.Count);

        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, $"{rootDbFiles.Count} files are no longer on the Root");

        // Leftover records are queued for removal only while the root is still online and not
        // cancelled. Otherwise they are dropped, yet the method still returns true.
        if (root.Status == RootStatus.Online && !cancellationToken.IsCancellationRequested)
        {
            rootPayload.FilesToRemove.AddRange(rootDbFiles.Select(x => Path.Combine(x.Folder, x.Filename)));
        }

        return true;
    }

    private async Task<bool> CheckForNewAndRenamedFilesOnRootAsync(ProcessingTicket ticket,
        RootScanPayload rootPayload, DomainStorageRoot root, List<DomainUserFileModel> rootDbFiles,
        List<string> files, CancellationToken token)
    {
        var totalFiles = files.Count;
        var counter = 0;

        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, $"Processing {totalFiles} unknown files");
        foreach (var file in files)
        {
            // Checked before each file, so going offline mid-scan stops with false. Anything
            // already added to the payload lists stays there.
            if (root.Status != RootStatus.Online)
            {
                ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "Root went offline - Stopping scan");
                _logger.Warning("Root {RootPath} went offline while scanning", root.Directory);
                return false;
            }

            if (token.IsCancellationRequested)
            {
                ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "Root disabled - Stopping scan");
                _logger.Warning("Root {RootPath} token was cancelled, stopping processing", root.Directory);
                return false;
            }

            counter++;

            try
            {
                root.ScanToolTip = $"Processing unmatched files: {counter} of {totalFiles}";
                var (folder, fileSize) = _fileAssistant.GetFolderAndFileSize(file);

                var fingerprint = await _fileAssistant.GenerateFingerprintAsync(file).ConfigureAwait(false);

                // A candidate must match folder, size and fingerprint. Exact-path matches were
                // already removed from both lists, so any match is a record stored under a
                // different name.
                var match = rootDbFiles.Find(x =>
                    x.Folder == folder && x.Size == fileSize && x.Fingerprint == fingerprint);

                // It counts as a rename only if the old path no longer exists. If the old file is
                // still there, the new path falls through and is treated as a new file.
                if (match is not null && !_fileWrapper.FileExists(Path.Combine(match.Folder, match.Filename)))
                {
                    // Only the new path is queued. The matched record is removed so it is not
                    // later reported as missing.
                    rootPayload.FilesToRename.Add(file);
                    rootDbFiles.Remove(match);

                    _logger.Information("File {FilePath} was renamed to {NewFilePath}", file, match.Filename);

                    continue;
                }

                // A path that is neither a rename nor valid is only logged, and ends up in no
                // list.
                if (_fileAssistant.IsFilePathValid(file, root.Directory))
                {
                    rootPayload.FilesToAdd.Add(file);
                    continue;
                }

                _logger.Information("Invalid file {FilePath}", file);
            }
            catch (Exception e)
            {
                // An error on one file is logged and the loop moves on; that file is left out of
                // every list.
                _logger.Warning(e, "Error occured while checking file {FilePath}", file);
            }
        }

        ticket.Log.AddEntry(OperationState.Information, ProcessorStep,
            $"Found {rootPayload.FilesToAdd.Count} new files");
        ticket.Log.AddEntry(OperationState.Information, ProcessorStep,
            $"Found {rootPayload.FilesToRename.Count} renamed files");
        return true;
    }

    private async Task<bool> CheckRootFilesAsync(ProcessingTicket ticket, RootScanPayload rootPayload,
        DomainStorageRoot root, CancellationToken cancellationToken)
    {
        _logger.Information("Checking files on Root {RootPath}.", root.Directory);
        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Enumerating files");
        var (success, files) = _fileAssistant.ScanSource(root.Directory);

        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, $"Completed file enumeration - Found {files.Count} files");
        root.ScanToolTip = "Completed file enumeration";
        // If enumeration failed, the short-circuit skips the cache comparison and the scan fails,
        // even though the count was already logged.
        return success && await CheckForMissingFilesAsync(ticket, rootPayload, root, files, cancellationToken).ConfigureAwait(false);
    }

    private bool ScanDropZone(ProcessingTicket ticket, RootScanPayload rootPayload, DomainStorageRoot root)
    {
        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Enumerating files");
        var (success, files) = _fileAssistant.ScanSource(root.Directory);

        if (!success)
        {
            ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "An error occurred while enumerating files");
            return false;
        }

        // The marker is matched case-sensitively anywhere in the full path, folder names included.
        var blacklistedFiles = files.Where(x => x.Contains(StaticStrings.AddToBlacklist)).ToList();
        // Except returns distinct values, so duplicate good paths collapse to one, while duplicate
        // blacklisted paths are all kept.
        var goodFiles = files.Except(blacklistedFiles).ToList();

        rootPayload.FilesToBlacklist.AddRange(blacklistedFiles);
        rootPayload.FilesToAdd.AddRange(goodFiles);

        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, $"RootScan completed - Discovered {files.Count} files");

        return true;
    }
}
