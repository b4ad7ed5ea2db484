/*
 * Fills an import ticket's payload with AniDB file and episode details for the UDP step. A file
 * already flagged as waiting for a user-made AniDB entry stops at once, and the file cache's
 * not-found record lets files with repeated failed lookups be skipped. Unless retrieval is forced,
 * stored details are tried before a network request. A failed request raises the not-found counter
 * and, when AniDB reports the file as absent, may queue the AVDump step and return Waiting, while
 * a successful request clears the not-found record only when one existed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.Anidb;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using Serilog;
using Serilog.Context;

#nullable enable
namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class AnidbUdpProcessor : ITicketProcessor
{
    private readonly IApiManager _apiManager;
    private readonly IFileCache _fileCache;
    private readonly ILogger _logger;
    private readonly ISettingManager _settingManager;

    public AnidbUdpProcessor(ILogger logger, IFileCache fileCache, IApiManager apiManager, ISettingManager settingManager)
    {
        _fileCache = fileCache;
        _apiManager = apiManager;
        _settingManager = settingManager;
        _logger = logger.ForContext<AnidbUdpProcessor>();
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.Udp;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        if (ticket.Payload is not IFileAddPayload filePayload)
        {
            throw new InvalidOperationException("Ticket payload is not compatible with AniDB UDP retrieval");
        }

        // Both properties stay attached to every Serilog event written in this method, including
        // events from the awaited helpers, until the scopes are disposed on return.
        using var _ = LogContext.PushProperty("Fingerprint", filePayload.Fingerprint);
        using var __ = LogContext.PushProperty("FilePath", filePayload.SourceFilePath);
        // AvDumpProcessor sets this flag after it reads a dump, so a ticket that already has dump
        // data ends here with Failed on every run while the flag stays set.
        if (filePayload.BlockForAvDump)
        {
            ticket.Log.AddEntry(OperationState.Warning, ProcessorStep,
                "Waiting for user to create AniDB file from AVDump");
            return ProcessingStepStatus.Failed;
        }

        // The not-found record is keyed by fingerprint and size; lastCheck is non-null only when
        // an earlier lookup for this file was recorded.
        var (wasFound, failedAttempts, lastCheck) =
            await _fileCache.AnidbFileNotFoundCheckAttemptsAsync(filePayload.Fingerprint, filePayload.FileSize)
                .ConfigureAwait(false);
        // A file is skipped only when no success is on record and it has failed more than five
        // times, so six failures are needed. For example, failedAttempts of 5 still lets the
        // lookup go ahead, and forcing bypasses the skip entirely.
        if (!wasFound && failedAttempts > 5 && !filePayload.ForceUdpRetrieval)
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "File is known to not exist on AniDB");
            _logger.Information(
                "Skipping AniDB retrieval for {FilePath} as it is known not to exist on AniDB. Last check was on {LastCheckDate}",
                filePayload.SourceFilePath, lastCheck);
            return ProcessingStepStatus.Skip;
        }

        // A forced run goes straight to AniDB and never reads stored details, so it refreshes even
        // a file that is already known locally.
        if (filePayload.ForceUdpRetrieval)
        {
            ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "UDP retrieval was forced");
            return await RetrieveFileDetailsFromAnidbAsync(ticket, filePayload, lastCheck != null).ConfigureAwait(false);
        }

        // Stored details are used when found. Any miss, or a database exception, falls through to
        // a network lookup.
        if (!await RetrieveFileDetailsFromDatabaseAsync(ticket, filePayload).ConfigureAwait(false))
        {
            return await RetrieveFileDetailsFromAnidbAsync(ticket, filePayload, lastCheck != null).ConfigureAwait(false);
        }

        return ProcessingStepStatus.Success;
    }

    /// <summary>
    /// Requests details at user-interaction priority. The result tuple carries a success flag, the
    /// episode and a message. lookedUpBefore tells whether a not-found record exists that should be
    /// marked as a success.
    /// </summary>
    private async Task<ProcessingStepStatus> RetrieveFileDetailsFromAnidbAsync(ProcessingTicket ticket,
        IFileAddPayload payload, bool lookedUpBefore)
    {
        ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Retrieving file information from AniDB");
        var anidbCheck = await _apiManager
            .RetrieveFileDetailFromAnidbAsync(TicketPriority.UserInteraction, payload.Ed2K, payload.FileSize,
                "Retrieving file details from AniDB")
            .ConfigureAwait(false);
        // The lookup counts as a failure when the flag is false, or when no episode came back even
        // though the flag is true.
        if (anidbCheck is { Item1: false } or { Item2: null })
        {
            await _fileCache
                .AnidbFileNotFoundIncreaseFailedAttemptsAsync(payload.Fingerprint, payload.FileSize)
                .ConfigureAwait(false);
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, anidbCheck.Item3);
            _logger.Warning("An error occured while retrieving data from AniDB - {ErrorMessage}", anidbCheck.Item3);
            
            // Only the exact not-found message can lead to the AVDump step, and any other error
            // ends with Skip. Waiting is returned only when SetupAvDumpStepAsync actually queued
            // the AVDump step.
            var avSetUp = anidbCheck.Item3.Equals(StaticStringsAnidb.FileNotOnAnidb);
            if (avSetUp)
            {
                avSetUp = await SetupAvDumpStepAsync(ticket, payload);
            }
            
            return avSetUp ? ProcessingStepStatus.Waiting : ProcessingStepStatus.Skip;
        }

        // A first-time lookup has no record to reset, so the cache write is skipped.
        if (lookedUpBefore)
        {
            await _fileCache.AnidbFileNotFoundMarkAsSuccessAsync(payload.Fingerprint, payload.FileSize)
                .ConfigureAwait(false);
        }
        return UpdatePayloadWithAnidbInformation(anidbCheck.Item2, ticket, payload);
    }

    /// <summary>
    /// Returns true only when a stored known file for this ED2K and size links to a stored episode.
    /// Exceptions are logged and reported as false, so the caller falls back to AniDB.
    /// </summary>
    private async Task<bool> RetrieveFileDetailsFromDatabaseAsync(ProcessingTicket ticket, IFileAddPayload payload)
    {
        try
        {
            ticket.Log.AddEntry(OperationState.Information, ProcessorStep,
                "Attempting to retrieve AniDB file information from the database");
            var knownFile = await _fileCache.GetKnownFileByHashAsync(payload.Ed2K, payload.FileSize).ConfigureAwait(false);
            var episode = await _fileCache.GetAnidbEpisodeAsync(knownFile?.AnidbEpisodeId ?? 0)
                .ConfigureAwait(false);
            // A known file whose episode id is 0 counts as a miss, and so does an episode that is
            // not stored.
            if (knownFile?.AnidbEpisodeId == 0 || episode == null)
            {
                ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "File data could not be found in the database");
                _logger.Verbose("File data could not be found in the database for {ED2K} and {FileSize}", payload.Ed2K, payload.FileSize);
                return false;
            }

            payload.AnidbFileDetails = new AnidbImportFileDetails(knownFile, episode);
            _logger.Verbose("Retrieved AniDB file details from the database for {ED2K} and {FileSize}",
                payload.Ed2K, payload.FileSize);
            ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "AniDB file details retrieved from the database");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while trying to retrieve AniDB file details from the database");
            return false;
        }
    }
    
    /// <summary>
    /// Decides whether the AVDump step should run after AniDB reported the file as missing. It
    /// returns false when the computer-specific options are absent or turn off dump generation. It
    /// also returns false when the payload already holds a dump value, because that file was dumped
    /// and is still not on AniDB. Otherwise it marks the ticket's AVDump step as Waiting and
    /// returns true.
    /// </summary>
    private async Task<bool> SetupAvDumpStepAsync(ProcessingTicket ticket, IFileAddPayload payload)
    {
        var securityOptions = await _settingManager.LoadComputerSpecificSettingAsync<AnidbSecureOptions>(AnidbSecureOptions.SettingName).ConfigureAwait(false);
        if (securityOptions?.GenerateAvDump != true)
        {
            return false;
        }
        if (!string.IsNullOrEmpty(payload.AvDumpValue))
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "AVDump value exists but file could not be found on AniDB. Create AniDB file and try again.");
            return false;
        }
        ticket.Steps.AvDump = ProcessingStepStatus.Waiting;
        return true;
    }

    /// <summary>
    /// Picks the file entry whose ED2K matches the payload without regard to case, falling back to
    /// the first entry. The fallback has already failed that same comparison, so it always ends in
    /// the mismatch branch with its ED2K logged. Success comes only from a matching entry.
    /// </summary>
    private ProcessingStepStatus UpdatePayloadWithAnidbInformation(AnidbEpisode? anidbEpisode, ProcessingTicket ticket,
        IFileAddPayload payload)
    {
        var file =
            anidbEpisode?.Files.Find(x => x.Ed2K.Equals(payload.Ed2K, StringComparison.CurrentCultureIgnoreCase)) ??
            anidbEpisode?.Files.FirstOrDefault();
        // This is null when no episode came back or when the episode lists no files.
        if (file == null)
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "File details was null");
            _logger.Warning("File details was null. Expected {ED2K} but received {@result}",
                payload.Ed2K,
                anidbEpisode);
            return ProcessingStepStatus.Skip;
        }

        if (!payload.Ed2K.Equals(file.Ed2K, StringComparison.CurrentCultureIgnoreCase))
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep,
                $"Requested data for {payload.Ed2K} but got data for {file.Ed2K} instead.");
            _logger.Warning("File mismatch occured - Expected {ED2K} but got {ResultED2K}", payload.Ed2K, file.Ed2K);
            return ProcessingStepStatus.Skip;
        }

        payload.AnidbFileDetails = new AnidbImportFileDetails(anidbEpisode, file);
        ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "Data retrieval from AniDB completed");
        _logger.Verbose("UDP data retrieval completed");
        return ProcessingStepStatus.Success;
    }
}
