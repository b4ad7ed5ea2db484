/*
 * Finds the provider mapping for the AniDB anime and episode in an add payload and stores it as
 * provider details. When no mapping exists, it asks the mapping assistant to create one for the
 * display provider and then looks it up once more. The payload's AutoMappingAttempted flag limits
 * this to a single automatic attempt. Missing AniDB details or a failed lookup end the step with
 * Failed, while a payload of the wrong type throws.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Interfaces;
using NorveRix.Settings.Interfaces.Provider;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public sealed class MappingLookupProcessor : ITicketProcessor
{
    private readonly ILogger _logger;
    private readonly IMappingAssistant _mappingAssistant;
    private readonly IProviderManager _providerManager;

    public MappingLookupProcessor(ILogger logger, IMappingAssistant mappingAssistant,
        IProviderManager providerManager)
    {
        _logger = logger.ForContext<MappingLookupProcessor>();
        _mappingAssistant = mappingAssistant;
        _providerManager = providerManager;
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.ProviderMappingLookup;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        if (ticket.Payload is not IFileAddPayload payload)
            throw new InvalidOperationException("Ticket payload is not compatible with mapping step");

        if (payload.AnidbFileDetails == null)
        {
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "Ticket does not have AniDB file details - Cannot proceed.");
            _logger.Warning("Ticket {TicketId} lacks AniDB file details - Cannot do mapping lookup.",
                ticket.Id);
            return ProcessingStepStatus.Failed;
        }

        return await LookupMappingAsync(ticket, payload, payload.AnidbFileDetails)
            .ConfigureAwait(false);
    }

    #region Helpers

    private async Task<ProcessingStepStatus> LookupMappingAsync(ProcessingTicket ticket,
        IFileAddPayload payload, AnidbImportFileDetails fileDetails)
    {
        // The lookup is keyed by AniDB id, episode number and episode type, and a null result
        // means no mapping exists.
        var providerDetails = await _mappingAssistant.RetrieveProviderMappingAsync(
            fileDetails.AnidbId, fileDetails.EpisodeNumber, fileDetails.EpisodeType).ConfigureAwait(false);

        if (providerDetails == null)
        {
            // Trace: the first pass finds nothing, sets the flag, creates a mapping and recurses.
            // If the second pass also finds nothing, the flag is already set and Failed is
            // returned, so the recursion goes at most one level deep. The flag stays on the
            // payload, so a later run of the same ticket skips the automatic attempt too.
            if (payload.AutoMappingAttempted)
            {
                ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                    "Could not find mapping even after automatic mapping attempt");
                return ProcessingStepStatus.Failed;
            }

            // Set before the mapping call, so the flag holds even when that call returns false.
            payload.AutoMappingAttempted = true;
            _logger.Information(
                "Could not locate mapping for {AnidbId} {EpisodeNumber} of type {EpisodeType} - Requesting mapping update",
                fileDetails.AnidbId, fileDetails.EpisodeNumber, fileDetails.EpisodeType);
            ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
                "Could not locate mapping - Attempting to generate mapping");
            var mapped =
                await _mappingAssistant.AttemptToMapAnidbToProviderAsync(fileDetails.AnidbId,
                    _providerManager.DisplayProvider).ConfigureAwait(false);
            if (mapped)
            {
                ticket.Log.AddEntry(OperationState.Skip, ProcessorStep,
                    "Automatic mapping created succeeded - Attempting to get mapping");
                return await LookupMappingAsync(ticket, payload, fileDetails).ConfigureAwait(false);
            }

            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "Automatic mapping generation failed");
            return ProcessingStepStatus.Failed;
        }

        // Only the second item of the returned tuple is kept for the provider details.
        payload.ProviderDetails = new ProviderAnimeDetails(providerDetails.Value.Item2);
        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "Mapping found");
        return ProcessingStepStatus.Success;
    }

    #endregion
}
