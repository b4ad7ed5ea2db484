/*
 * Decides whether an imported file should be added to the user's AniDB list, and adds it when it
 * should. ProcessStepAsync checks the computer-specific AniDB settings first, then the payload's
 * target and AniDB details. It then hands over to HandleFileUploadAsync, which skips files on a
 * Secondary root or already in the list and otherwise calls the API manager. Each outcome writes
 * one ticket log entry and returns Skip, Success or Failed.
 */
using System.Threading.Tasks;
using NorveRix.Management.Assistants.Anidb;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.ImportFlow.Payloads;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Interfaces;

namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class AnidbDataUploadProcessor : ITicketProcessor
{
    private readonly IApiManager _apiManager;
    private readonly ISettingManager _settingManager;

    public AnidbDataUploadProcessor(ISettingManager settingManager, IApiManager apiManager)
    {
        _settingManager = settingManager;
        _apiManager = apiManager;
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.AnidbDataUpload;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        // A payload of the wrong type throws instead of returning Failed, because the step cannot
        // run on that ticket at all.
        if (ticket.Payload is not IFileAddPayload typedPayload)
        {
            throw new System.InvalidOperationException("Ticket payload is not compatible with adding file to AniDB list.");
        }

        // Settings are loaded on every call. A non-null options object with SyncFiles true matches
        // neither case and falls through. Because settings are checked first, a missing setting or
        // disabled sync gives Skip even when the payload details below are absent.
        switch (await _settingManager.LoadComputerSpecificSettingAsync<AnidbSecureOptions>(AnidbSecureOptions.SettingName).ConfigureAwait(false))
        {
            case null:
                ticket.Log.AddEntry(OperationState.Warning, ProcessorStep, "Not pushing file to AniDB list - AniDB setting not found.");
                return ProcessingStepStatus.Skip;
            case { SyncFiles: false }:
                ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Not pushing file to AniDB list - User has sync disabled.");
                return ProcessingStepStatus.Skip;
        }

        // Missing target or AniDB details mean an earlier step left the payload incomplete, so
        // this returns Failed rather than Skip.
        if (typedPayload.TargetDetails is null)
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "Not pushing file to AniDB list - Target details not found.");
            return ProcessingStepStatus.Failed;
        }

        if (typedPayload.AnidbFileDetails is null)
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "Not pushing file to AniDB list - AniDB file details not found.");
            return ProcessingStepStatus.Failed;
        }

        return await HandleFileUploadAsync(ticket, typedPayload, typedPayload.AnidbFileDetails, typedPayload.TargetDetails).ConfigureAwait(false);
    }

    private async Task<ProcessingStepStatus> HandleFileUploadAsync(ProcessingTicket ticket, IFileAddPayload payload, AnidbImportFileDetails anidbImportFileDetails, TargetDetails targetDetails)
    {
        // Only files on a non-Secondary root are pushed to the list.
        if (targetDetails.RootType == RootType.Secondary)
        {
            ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Not pushing to AniDB list - File is on a Secondary Root.");
            return ProcessingStepStatus.Skip;
        }

        // A file counts as already listed if it has a non-zero MyListId or a MyListDate other than
        // DateTime.MinValue. For example, a null id with MinValue proceeds, a 0 id with MinValue
        // proceeds, and an id of 5 skips.
        if (anidbImportFileDetails.MyListId is not null and not 0 || anidbImportFileDetails.MyListDate != System.DateTime.MinValue)
        {
            ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Not pushing to AniDB list - File is already in AniDB list.");
            return ProcessingStepStatus.Skip;
        }

        // The file is identified to the API by its ED2K hash and size and queued at background
        // priority. The title is used only in the request description. The returned boolean alone
        // decides between Success and Failed.
        if (await _apiManager.AddFileToAnidbListAsync(TicketPriority.Background, payload.Ed2K, payload.FileSize, false, AnidbUdpFileState.Normal, false, null, $"Adding AniDB file for {anidbImportFileDetails.AnidbTitle} to user list").ConfigureAwait(false))
        {
            ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "File added to AniDB collection.");
            return ProcessingStepStatus.Success;
        }

        ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "An error occured while trying to add file to AniDB collection.");
        return ProcessingStepStatus.Failed;
    }
}
