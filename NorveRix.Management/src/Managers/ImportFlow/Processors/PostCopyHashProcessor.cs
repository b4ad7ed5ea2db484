/*
 * Computes the CRC, ED2K and xxHash of a file after it has been copied to its target, and records
 * them on the ticket's add-file payload. The payload must be an IFileAddPayload, and it needs
 * target details to locate the copy. Once hashing succeeds, the results and a "Calculated" marker
 * are stored on the payload. The payload is then written out through the ACMV assistant, and the
 * collection's hash cache is updated, in that order. Each outcome (skip, failure or success) is
 * also recorded in the ticket log.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using Serilog;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class PostCopyHashProcessor : ITicketProcessor
{
    private readonly IAcmvAssistant _acmvAssistant;
    private readonly IFileCache _fileCache;
    private readonly IHashAssistant _hashAssistant;
    private readonly ILogger _logger;

    public PostCopyHashProcessor(ILogger logger, IHashAssistant hashAssistant, IAcmvAssistant acmvAssistant,
        IFileCache fileCache)
    {
        _hashAssistant = hashAssistant;
        _acmvAssistant = acmvAssistant;
        _fileCache = fileCache;
        _logger = logger.ForContext<PostCopyHashProcessor>();
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.PostCopyHash;

    [SuppressMessage("Performance", "CA1873:Avoid potentially expensive logging", Justification = "Don't mind here")]
    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // A payload of the wrong type is treated as a wiring error and throws, rather than
        // returning a step status.
        if (ticket.Payload is not IFileAddPayload typedPayload)
        {
            throw new InvalidOperationException("Ticket payload is not compatible with post copy hash calculation");
        }

        // Without target details there is no copied file to hash, so the step reports Skip with a
        // warning instead of Failed.
        if (typedPayload.TargetDetails is null)
        {
            _logger.Error("Target details are missing for the file {FilePath}", typedPayload.SourceFilePath);
            ticket.Log.AddEntry(OperationState.Warning, ProcessorStep,
                "Target details not found - Cannot calculate post copy hash");
            return ProcessingStepStatus.Skip;
        }

        // The hash is taken from the copied file at the target path, not the source. The progress
        // callback writes each update straight onto the payload.
        var (success, crc, ed2, xxHash) = await _hashAssistant
            .CalculateHashAsync(typedPayload.TargetDetails.GetTargetPath(),
                x => typedPayload.HashCalculationProgress = x).ConfigureAwait(false);

        if (!success)
        {
            ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "An error occured while calculating file hashes");
            return ProcessingStepStatus.Failed;
        }

        _logger.Verbose("Calculated hashes for file with {Fingerprint} and {FileSize}", typedPayload.Fingerprint,
            typedPayload.FileSize);

        // The payload is filled in before the two writes below, because both receive the payload
        // and rely on the new hashes being on it.
        typedPayload.Crc = crc;
        typedPayload.Ed2K = ed2;
        typedPayload.XxHash = xxHash;
        typedPayload.HashUpdateMethod = "Calculated";
        // DateTime.Now records local time, not UTC.
        typedPayload.HashLastUpdate = DateTime.Now;


        await _acmvAssistant.WriteAcmvFileAsync(typedPayload).ConfigureAwait(false);

        await _fileCache.UpdateCollectionFileHashesAsync(typedPayload, typedPayload.TargetDetails).ConfigureAwait(false);
        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "Hashes calculated");

        return ProcessingStepStatus.Success;
    }
}
