/*
 * Computes the fingerprint and size of the ticket's file and stores them in the payload. For add
 * payloads it then asks the file cache for an incomplete file with the same fingerprint and size.
 * A match fast-tracks the ticket's steps toward copying. If an injected root lookup also
 * recognises that file's folder, the payload gets the folder as its target and is marked for fast
 * copy. InjectMethods must be called before processing for that root match to happen.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;
using VaraniumSharp.Interfaces.Wrappers;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public sealed class FingerprintProcessor : ITicketProcessor
{
    private readonly IFileAssistant _fileAssistant;
    private readonly IFileCache _fileCache;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;
    /// <summary>
    /// Stays null until InjectMethods is called. A null here, or a null lookup result, leaves
    /// TargetDetails and FastCopy untouched.
    /// </summary>
    private Func<string, DomainStorageRoot?>? _getRootForPathFunc;

    public FingerprintProcessor(IFileAssistant fileAssistant, IFileWrapper fileWrapper, ILogger logger,
        IFileCache fileCache)
    {
        _fileAssistant = fileAssistant;
        _fileWrapper = fileWrapper;
        _fileCache = fileCache;
        _logger = logger.ForContext<FingerprintProcessor>();
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.Fingerprint;

    public void InjectMethods(Func<string, DomainStorageRoot?> getRootForPath)
    {
        _getRootForPathFunc = getRootForPath;
    }

    /// <inheritdoc />
    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // Any exception, including the payload type check just below, is logged and becomes
        // Failed, with the exception message in the ticket log.
        try
        {
            if (ticket.Payload is not IFingerprintPayload payload)
                throw new InvalidOperationException(
                    "Ticket payload is not compatible with fingerprinting");

            payload.Fingerprint = await _fileAssistant.GenerateFingerprintAsync(ticket.FilePath)
                .ConfigureAwait(false);
            payload.FileSize = _fileWrapper.GetFileSize(ticket.FilePath);

            ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "Fingerprinting completed");
            return await DetermineProcessFlowAsync(ticket).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while generating fingerprint for {FilePath}",
                ticket.FilePath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, e.Message);
            return ProcessingStepStatus.Failed;
        }
    }

    #region Helpers

    private async Task<ProcessingStepStatus> DetermineProcessFlowAsync(ProcessingTicket ticket)
    {
        // Payloads that only carry a fingerprint end here with Success.
        if (ticket.Payload is not IFileAddPayload addPayload)
            return ProcessingStepStatus.Success;

        var existingFile =
            await _fileCache.GetIncompleteFileAsync(addPayload.Fingerprint, addPayload.FileSize)
                .ConfigureAwait(false);
        if (existingFile == null)
            return ProcessingStepStatus.Success;

        var rootMatch = _getRootForPathFunc?.Invoke(existingFile.Folder);
        if (rootMatch != null)
        {
            addPayload.TargetDetails = new TargetDetails(rootMatch.RootType, rootMatch.Id,
                existingFile.Folder);
            addPayload.FastCopy = true;
        }

        // Runs whether or not a root matched, so a ticket can be fast-tracked without target
        // details.
        ticket.Steps.FastTrackForCopying();

        ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
            "Fast tracked for copying due to outstanding copy operation");
        return ProcessingStepStatus.Success;
    }

    #endregion
}
