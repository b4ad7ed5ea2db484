/*
 * Fills the payload's CRC, ED2K and xxHash for an add ticket, and records where they came from and
 * when. ProcessStepAsync tries the file cache by fingerprint and size, then ACMV files, and only
 * then a full hash calculation; the first source that succeeds ends the step with Success. Each
 * source sets all three hashes together with HashUpdateMethod and HashLastUpdate, so later steps
 * get a matching set. The payload must already hold a fingerprint and size, as set by the
 * fingerprinting step, because both lookups use them as the key. Only a failed calculation fails
 * the step; lookup misses add Skip entries to the ticket log.
 */
using NorveRix.Management.Assistants.Acmv;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using Serilog.Context;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

/// <summary>
/// Pipeline step that fills CRC, ED2K and xxHash values, trying the database, then ACMV files, then
/// calculation.
/// </summary>
public sealed class HashProcessor : ITicketProcessor
{
    private readonly IAcmvAssistant _acmvAssistant;
    private readonly IFileCache _fileCache;
    private readonly IHashAssistant _hashAssistant;
    private readonly ILogger _logger;

    public HashProcessor(IHashAssistant hashAssistant, IAcmvAssistant acmvAssistant,
        IFileCache fileCache, ILogger logger)
    {
        _hashAssistant = hashAssistant;
        _acmvAssistant = acmvAssistant;
        _fileCache = fileCache;
        _logger = logger.ForContext<HashProcessor>();
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.Hashing;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // Any other payload type throws instead of returning Failed, so the caller has to handle
        // the error.
        if (ticket.Payload is not IFileAddPayload payload)
            throw new InvalidOperationException(
                "Ticket payload is not compatible with duplicate checking");

        // Both properties are pushed for every log line in this step and dropped when the method
        // returns.
        using var _ = LogContext.PushProperty("Fingerprint", payload.Fingerprint);
        using var __ = LogContext.PushProperty("FilePath", payload.SourceFilePath);

        // A database hit ends the step before any ACMV file is read or the file is hashed.
        if (await RetrieveHashFromMappingTableAsync(payload, ticket).ConfigureAwait(false))
            return ProcessingStepStatus.Success;

        if (RetrieveHashFromAcmvFile(payload, ticket)) return ProcessingStepStatus.Success;

        // Progress is written to the payload as the calculation runs, so it can be shown while the
        // file is read.
        var (success, crc, ed2K, xxHash) = await _hashAssistant.CalculateHashAsync(
            payload.SourceFilePath,
            progress => { payload.HashCalculationProgress = progress; }).ConfigureAwait(false);

        // When the calculation fails, crc, ed2K and xxHash are not used, and the payload keeps
        // whatever hashes it already held.
        if (success == false)
        {
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "An error occurred while calculating hashes for file");
            return ProcessingStepStatus.Failed;
        }

        _logger.Verbose("Calculated hashes for file with {Fingerprint} and {FileSize}",
            payload.Fingerprint, payload.FileSize);

        payload.Crc = crc;
        payload.Ed2K = ed2K;
        payload.XxHash = xxHash;
        // This label records the source of the hashes; the database and ACMV paths set "Mapping
        // Table" and "ACMV" instead.
        payload.HashUpdateMethod = "Calculated";
        // Local time is stored, the same clock the ACMV fallback uses.
        payload.HashLastUpdate = DateTime.Now;

        // The calculated hashes are written to an ACMV file so a later import can skip the
        // calculation.
        await _acmvAssistant.WriteAcmvFileAsync(payload).ConfigureAwait(false);

        // This Ok entry is added only on the calculation path; the lookup helpers add their own
        // entries.
        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "Hashes calculated");
        return ProcessingStepStatus.Success;
    }

    #region Helpers

    private bool RetrieveHashFromAcmvFile(IFileAddPayload payload, ProcessingTicket ticket)
    {
        // Matches are found by fingerprint and size, not by hash, because the hashes are what is
        // being looked for.
        var acmvFiles = _acmvAssistant.GetAcmvFiles(payload.Fingerprint, payload.FileSize);
        // Only a single match is trusted; with none or several, the hashes are calculated again.
        switch (acmvFiles.Count)
        {
            case 0:
                _logger.Verbose("Could not find matching ACMV files");
                ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
                    "Could not located hashes in ACMV files");
                break;
            case 1:
            {
                var acmv = acmvFiles[0];
                payload.Crc = acmv.Crc;
                payload.Ed2K = acmv.Ed2K;
                payload.XxHash = acmv.XxHash;
                payload.HashUpdateMethod = "ACMV";
                // When the file has no creation date, the current time is used.
                payload.HashLastUpdate = acmv.CreationDate ?? DateTime.Now;

                _logger.Verbose("Located hashes in ACMV file");
                ticket.Log.AddEntry(OperationState.Ok, ProcessorStep,
                    "File hashes found in ACMV file");
                return true;
            }
            default:
                // For example, two ACMV files with the same fingerprint and size log this warning,
                // and the method returns false, so ProcessStepAsync goes on to calculate.
                _logger.Warning(
                    "Multiple ACMV files located for {Fingerprint} and {FileSize} - Hashes will be recalculated",
                    payload.Fingerprint, payload.FileSize);
                ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
                    "There are multiple ACMV files with matching hashes - Recalculation required");
                break;
        }

        return false;
    }

    private async Task<bool> RetrieveHashFromMappingTableAsync(IFileAddPayload payload,
        ProcessingTicket ticket)
    {
        var files = await _fileCache.GetFilesByFingerprintAndSizeAsync(payload.Fingerprint,
            payload.FileSize).ConfigureAwait(false);
        // An empty result counts as a miss: the ticket log gets a Skip entry, not a failure.
        if (files.Count == 0)
        {
            _logger.Verbose("Could not retrieve FileDetails for {Fingerprint} and {FileSize}",
                payload.Fingerprint, payload.FileSize);
            ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
                "File details could not be found in the database");
            return false;
        }

        // The first entry with all three hashes set wins; entries missing any of them are passed
        // over.
        foreach (var knownFile in files)
            //Validate file details
            if (!string.IsNullOrEmpty(knownFile.FileCrc) && !string.IsNullOrEmpty(knownFile.Ed2K) &&
                !string.IsNullOrEmpty(knownFile.XxHash))
            {
                _logger.Verbose("Hashes were retrieved from the database for {Fingerprint} and {FileSize}",
                    payload.Fingerprint, payload.FileSize);
                ticket.Log.AddEntry(OperationState.Ok, ProcessorStep,
                    "File hashes found in the database");

                payload.Crc = knownFile.FileCrc;
                payload.Ed2K = knownFile.Ed2K;
                payload.XxHash = knownFile.XxHash;
                payload.HashUpdateMethod = "Mapping Table";
                // The stored entry's own update time is kept, not the time of this import.
                payload.HashLastUpdate = knownFile.LastUpdate;

                return true;
            }

        // This is reached when every entry lacks at least one hash, for example three entries that
        // are each missing xxHash.
        _logger.Verbose(
            "Could not find hashes for {Fingerprint} and {FileSize} in available file details. Recalculation is required",
            payload.Fingerprint, payload.FileSize);
        ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
            "Hashes could not be found in the database. Recalculation required.");
        return false;
    }

    #endregion
}
