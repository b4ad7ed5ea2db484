/*
 * Fills an add payload's MediaInfo. It first tries the file cache, keyed by the ED2K hash and file
 * size, and only on a cache miss scans the file at the ticket's path. A null scan result ends the
 * step with Failed, and any payload other than an add payload throws.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using ILogger = Serilog.ILogger;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class MediaInfoProcessor : ITicketProcessor
{
    private readonly IFileCache _fileCache;
    private readonly ILogger _logger;
    private readonly IMediaInfoAssistant _mediaInfoAssistant;

    public MediaInfoProcessor(IMediaInfoAssistant mediaInfoAssistant, ILogger logger, IFileCache fileCache)
    {
        _mediaInfoAssistant = mediaInfoAssistant;
        _logger = logger;
        _fileCache = fileCache;
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.MediaInfo;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        var payload = ticket.Payload as IFileAddPayload ??
                      throw new InvalidOperationException(
                          "Cannot retrieve MediaInfo for this type of payload");


        // A cache hit skips the scan entirely. Both keys are read from the payload as they stand,
        // so they need to be set before this step runs.
        var mediaInfo =
            await _fileCache.GetMediaInfoAsync(payload.Ed2K, payload.FileSize).ConfigureAwait(false);
        if (mediaInfo != null)
        {
            _logger.Verbose("MediaInfo retrieved from the database for {FilePath}",
                ticket.FilePath);

            payload.MediaInfo = mediaInfo;
            ticket.Log.AddEntry(OperationState.Ok, ProcessorStep,
                "MediaInfo retrieved from the database");
            return ProcessingStepStatus.Success;
        }

        // Scanning reads ticket.FilePath. A null result is the only failure checked here, and
        // exceptions from the scan are not caught.
        var scan = await _mediaInfoAssistant.ScanFileAsync(ticket.FilePath).ConfigureAwait(false);
        if (scan == null)
        {
            _logger.Warning("Could not retrieve MediaInfo for {FilePath}", ticket.FilePath);
            ticket.Log.AddEntry(OperationState.Failed, ProcessorStep,
                "An error occurred while scanning file for MediaInfo");
            return ProcessingStepStatus.Failed;
        }

        _logger.Verbose("Completed gathering of MediaInfo for {FilePath}", ticket.FilePath);
        payload.MediaInfo = scan;
        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "MediaInfo retrieved via FileScan");
        return ProcessingStepStatus.Success;
    }
}
