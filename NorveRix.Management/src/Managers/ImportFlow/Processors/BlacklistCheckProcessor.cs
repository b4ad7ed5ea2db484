/*
 * Import step that stops files whose fingerprint is on the blacklist. A hit records the reason on
 * the payload and returns Failed, and any other result returns Success.
 */
using System;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using NorveRix.Repository.Interfaces;
using Serilog;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class BlacklistCheckProcessor : ITicketProcessor
{
    private readonly IBlacklistRepository _blacklistRepository;
    private readonly ILogger _logger;

    public BlacklistCheckProcessor(ILogger logger, IBlacklistRepository blacklistRepository)
    {
        _blacklistRepository = blacklistRepository;
        _logger = logger.ForContext<BlacklistCheckProcessor>();
    }
    
    public FileProcessingStep ProcessorStep => FileProcessingStep.Blacklist;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        if (ticket.Payload is not IFileAddPayload filePayload)
        {
            throw new InvalidOperationException("Cannot check Blacklist as the payload is not a IFileAddPayload");
        }

        // The repository returns a flag and a reason. The payload is changed only when the flag is
        // set, so a file that is not blacklisted keeps whatever blacklist values its payload
        // already held.
        var (result, reason) =
            await _blacklistRepository.IsFingerprintBlacklistedAsync(filePayload.Fingerprint).ConfigureAwait(false);
        if (result)
        {
            filePayload.IsBlacklisted = true;
            filePayload.BlacklistReason = reason;
            ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "File is blacklisted");
            _logger.Verbose("File with {Fingerprint} is blacklisted", filePayload.Fingerprint);
            return ProcessingStepStatus.Failed;
        }

        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "File is not blacklisted");
        _logger.Verbose("File with {Fingerprint} is not blacklisted", filePayload.Fingerprint);
        return ProcessingStepStatus.Success;
    }
}
