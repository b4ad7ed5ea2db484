// DuplicateCheckProcessor.cs

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using Serilog;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

/// <summary>
/// Implements <see cref="ITicketProcessor"/> to handle duplicate file checking.
/// </summary>
public sealed class DuplicateCheckProcessor : ITicketProcessor
{
    #region Fields
    
    private readonly IFileCache _fileCache;
    private readonly ILogger _logger;

    #endregion
    
    /// <summary>
    /// Set through InjectMethods. While unset, every cached file resolves to a null root and is
    /// treated as belonging to a non-Secondary root.
    /// </summary>
    private Func<string, Models.Roots.DomainStorageRoot>? _getRootForPathFunc;

    #region External methods

    /// <summary>
    /// Inject the IRootManager.GetRootForPath method
    /// </summary>
    /// <param name="getRootForPath"></param>
    public void InjectMethods(Func<string, Models.Roots.DomainStorageRoot> getRootForPath)
    {
        _getRootForPathFunc = getRootForPath;
    }

    #endregion
    
    #region Constructor    
    
    /// <summary>
    /// Constructor for the duplicate check processor
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="fileCache"></param>
    public DuplicateCheckProcessor(ILogger logger, IFileCache fileCache)
    {
        _fileCache = fileCache;
        _logger = logger.ForContext<DuplicateCheckProcessor>();
    }

    #endregion

    public FileProcessingStep ProcessorStep => FileProcessingStep.Duplicates;
    
    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        if (ticket.Payload is not IFileAddPayload fileAddPayload)
        {
            throw new InvalidOperationException("Ticket payload is not compatible with duplicate checking");
        }

        // The root type must be known before any filtering happens. A ticket without a Root throws
        // instead of reporting a result.
        var ticketRootType = ticket.Root?.RootType ?? throw new InvalidOperationException("Ticket Root is not set. Duplicate check cannot be done without knowing the source Root");

        // Check if there are any duplicate entries in the Import folder
        (var hasDuplicates, var cachedFiles) = await CheckForDuplicateEntriesAsync(fileAddPayload).ConfigureAwait(false);
        // If we do, we need to do further processing
        if (hasDuplicates)
        {
            var duplicates = new List<DuplicateFile>();
            
            // Check the Crcs of the files in the collection against the current found File Crc
            foreach (var file in cachedFiles)
            {
                // Each cached entry's root is resolved from its folder. A null root counts as a
                // non-Secondary entry for every check below.
                var root = _getRootForPathFunc?.Invoke(file.Folder);
                
                // If we are on a Secondary Root, only entries on Secondary Roots are considered
                if (ticketRootType == RootType.Secondary)
                {
                    // When the ticket is on a Secondary root, entries on non-Secondary or unknown
                    // roots are dropped here.
                    if (root?.RootType != RootType.Secondary)
                    {
                        continue;
                    }
                }
                
                // When checking a Secondary Root, only entries on that same Root count as duplicates
                if (ticketRootType != RootType.Secondary ||
                    root == null ||
                    root.RootType != RootType.Secondary ||
                    ticket.Root == root)
                {
                    // Skip duplicate entries on Secondary Roots
                    if (ticketRootType != RootType.Secondary && root != null &&
                        root.RootType == RootType.Secondary)
                    {
                        _logger.Verbose("Found duplicate for {FilePath} with {Fingerprint} and {FileSize} - Ignoring it as it is on a secondary Root", ticket.FilePath, fileAddPayload.Fingerprint, fileAddPayload.FileSize);
                        continue;
                    }
                    
                    duplicates.Add(new DuplicateFile(file));
                    
                    _logger.Verbose("Found duplicate for {FilePath} with {Fingerprint}", ticket.FilePath, fileAddPayload.Fingerprint);
                }
            }

            if (duplicates.Count > 0)
            {
                // ExactMatch is set when any candidate CRC equals the entry's CRC, ignoring case.
                // A fingerprint and size match alone only yields a duplicate that is not exact.
                duplicates.ForEach(x => x.ExactMatch = fileAddPayload.PotentialCrc.Exists(z => z.Equals(x.FileCrc, StringComparison.InvariantCultureIgnoreCase)));
                
                fileAddPayload.Duplicates.AddRange(duplicates);
                _logger.Verbose("Found {DuplicateCount} duplicates for {FilePath}", duplicates.Count, ticket.FilePath);
                ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, $"Found {duplicates.Count} duplicates");
                // Found is returned only when at least one duplicate survives filtering. If every
                // match was filtered out, the result falls through to Success.
                return ProcessingStepStatus.Feedback;
            }
        }

        _logger.Verbose("Found no duplicates for {FilePath}", ticket.FilePath);
        ticket.Log.AddEntry(OperationState.Success, ProcessorStep, "No duplicates found for the file");
        return ProcessingStepStatus.Success;
    }
    
    #region Methods

    private async Task<(bool, List<DomainUserFileModel>)> CheckForDuplicateEntriesAsync(
        IFingerprintPayload fileAddPayload)
    {
        // Candidates are matched on fingerprint and size only. CRCs are compared later, and only
        // to set ExactMatch.
        var files = await _fileCache.GetFilesByFingerprintAndSizeAsync(fileAddPayload.Fingerprint,
            fileAddPayload.FileSize).ConfigureAwait(false);
        return (files.Count != 0, files);
    }

    #endregion



}
