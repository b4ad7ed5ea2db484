// DeleteProcessor.cs

using System;
using System.Threading.Tasks;
using NorveRix.Management.ExtensionMethods;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using IGlobalCache=NorveRix.Management.Interfaces.Caches.IGlobalCache;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

/// <summary>
/// Implements <see cref="ITicketProcessor"/> to handle the removal of user files.
/// </summary>
public sealed class DeleteProcessor : ITicketProcessor
{
    /// <summary>
    /// Receives files for both blacklisted and user-deleted tickets. Every call in this class
    /// passes MimetoDeletedReason.Blacklisted.
    /// </summary>
    private readonly IMimetoDeletedManager _mimetoDeletedManager;

    private readonly IGlobalCache _globalCache;

    private readonly IMappingAssistant _mappingAssistant;

    /// <summary>
    ///     Constructor for the delete processor
    /// </summary>
    /// <param name="globalCache"></param>
    /// <param name="mappingAssistant"></param>
    /// <param name="mimetoDeletedManager"></param>
    public DeleteProcessor(IGlobalCache globalCache, IMappingAssistant mappingAssistant,
        IMimetoDeletedManager mimetoDeletedManager)
    {
        _globalCache = globalCache;
        _mappingAssistant = mappingAssistant;
        _mimetoDeletedManager = mimetoDeletedManager;
    }

    /// <summary>
    ///     Processor step
    /// </summary>
    public FileProcessingStep ProcessorStep => FileProcessingStep.Delete;

    /// <summary>
    ///     Processes the deletion logic of the ticket and returns a result
    /// </summary>
    /// <param name="ticket"></param>
    /// <exception cref="InvalidOperationException"></exception>
    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // Blacklisted files get special treatment
        if (ticket.Payload is IBlacklistPayload)
        {
            // Blacklisted files are only moved away. The collection is not updated.
            return await DeleteBlacklistFileAsync(ticket).ConfigureAwait(false);
        }

        if (ticket.Payload is IFileDeletePayload fileDeletePayload)
        {
            return await HandleFileDeleteAsync(ticket, fileDeletePayload).ConfigureAwait(false);
        }

        if (ticket.Payload is IFileDeletedPayload fileDeletedPayload)
        {
            return await HandleDeletedFileAsync(ticket, fileDeletedPayload).ConfigureAwait(false);
        }
        // Reached only when the payload implements none of the three interfaces.
        throw new InvalidOperationException("Ticket payload is not compatible with a deleted file");
    }

    private async Task<ProcessingStepStatus> DeleteBlacklistFileAsync(ProcessingTicket ticket)
    {
        // Delete the file, that's all we need to do
        if (await _mimetoDeletedManager
                .MoveFileToMimetoDeletedAsync(ticket.FilePath, MimetoDeletedReason.Blacklisted)
                .ConfigureAwait(false))
        {
            ticket.Log.AddEntry(OperationState.InProgress, ProcessorStep, "File moved to _mimetoDeleted folder");
            return ProcessingStepStatus.Success;
        }

        ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "Failed to move file to _mimetoDeleted folder");
        return ProcessingStepStatus.Failed;
    }

    /// <summary>
    /// The file is already gone from disk, so only the collection entry is removed and no file is
    /// moved.
    /// </summary>
    private async Task<ProcessingStepStatus> HandleDeletedFileAsync(ProcessingTicket ticket, IFileDeletedPayload payload)
    {
        // The callback lets RemoveFileFromCollectionAsync resolve provider ids for the known file.
        // Lookup progress is recorded against this ticket under the Delete step.
        return await _globalCache.RemoveFileFromCollectionAsync(payload,
                async knownFile =>
                    await _mappingAssistant.ProviderIdLookupAsync(knownFile, ticket, ProcessorStep).ConfigureAwait(false))
            .ConfigureAwait(false)
            ? ProcessingStepStatus.Success
            : ProcessingStepStatus.Failed;
    }
    
    private async Task<ProcessingStepStatus> HandleFileDeleteAsync(ProcessingTicket ticket, IFileDeletePayload payload)
    {
        // The file is moved before the collection entry is removed. If the removal fails, the file
        // stays in _mimetoDeleted and the step returns Failed.
        if (await _mimetoDeletedManager
                .MoveFileToMimetoDeletedAsync(ticket.FilePath, MimetoDeletedReason.Blacklisted)
                .ConfigureAwait(false))
        {
            if (! await _globalCache
                    .RemoveFileFromCollectionAsync(payload, 
                        async knownFile => await _mappingAssistant.ProviderIdLookupAsync(knownFile, ticket, ProcessorStep).ConfigureAwait(false))
                    .ConfigureAwait(false))
            {
                ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "Failed to remove file from collection");
                return ProcessingStepStatus.Failed;
            }
            return ProcessingStepStatus.Success;
        }

        ticket.Log.AddEntry(OperationState.Failed, ProcessorStep, "Failed to move file to _mimetoDeleted folder");
        return ProcessingStepStatus.Failed;
    }
}
