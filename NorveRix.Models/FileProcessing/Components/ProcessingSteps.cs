/*
 * Holds one status per step of the import flow for a single ticket, and maps each
 * FileProcessingStep value to its property through the GetStatus and SetStatus switches, where
 * some names differ (Blacklist is CheckBlacklist, Udp is AniDbFileData, AnidbLookup is
 * SaveAnidbData). SetStepStatus writes a status and also records it as the current step and
 * status, while SetStatus writes only the step's own property. FastTrackForCopying walks the steps
 * in their declared order up to Copy and passes over those still waiting. AddToBlacklist and
 * CopyPreparation have no case in either switch, so they are read and written only through their
 * properties.
 */
using System.ComponentModel;
using NorveRix.Models.Enumerations;

namespace NorveRix.Models.FileProcessing.Components;

/// <summary>
///     Where each step of the import flow stands for one ticket. A step that does not apply to the ticket's operation
///     stays <see cref="ProcessingStepStatus.Skip" />.
/// </summary>
public sealed class ProcessingSteps : INotifyPropertyChanged
{
    public ProcessingStepStatus AddToBlacklist { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus AniDbAnimeData { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus AniDbFileData { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus AvDump { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus CalculateHash { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus CalculateHashPostCopy { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus CheckBlacklist { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus CheckDuplicate { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus CopyFile { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus CopyPreparation { get; set; } = ProcessingStepStatus.Skip;

    /// <summary>
    ///     The step whose status was set last; null before any was.
    /// </summary>
    public FileProcessingStep? CurrentProcessingStep { get; private set; }

    /// <summary>
    /// Starts as Waiting while CurrentProcessingStep is still null, so before any SetStepStatus
    /// call the ticket reads as waiting with no step.
    /// </summary>
    public ProcessingStepStatus CurrentStepStatus { get; private set; } = ProcessingStepStatus.Waiting;

    public ProcessingStepStatus DeleteFile { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus Fingerprint { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus GatherMediaInfo { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus MappingLookup { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus ProviderAnimeData { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus RenameFile { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus RootScan { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus SaveAnidbData { get; set; } = ProcessingStepStatus.Skip;

    public ProcessingStepStatus UploadUserAnidbData { get; set; } = ProcessingStepStatus.Skip;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Every step before the copy that still waits to run is passed over, so the ticket goes on to the copy.
    /// </summary>
    public void FastTrackForCopying()
    {
        // Enum.GetValues returns the steps ordered by value, so TakeWhile yields every step
        // declared before Copy; Copy itself and all later steps, such as PostCopyHash and Delete,
        // are left as they are.
        foreach (var step in Enum.GetValues<FileProcessingStep>().TakeWhile(x => x != FileProcessingStep.Copy))
        {
            // Only Waiting is changed; a step already in any other status, including one set to
            // Skip at the start, keeps it. For example, a waiting Hashing becomes Skip while a
            // Hashing already marked otherwise stays.
            if (GetStatus(step) == ProcessingStepStatus.Waiting)
            {
                SetStatus(step, ProcessingStepStatus.Skip);
            }
        }
    }

    /// <summary>
    ///     Sets the status of the step and makes it the current step.
    /// </summary>
    public void SetStepStatus(FileProcessingStep step, ProcessingStepStatus status)
    {
        // Writing the step's property first means an unknown step throws before
        // CurrentProcessingStep and CurrentStepStatus change, so the current-step fields never
        // point at a step that has no property.
        SetStatus(step, status);
        CurrentProcessingStep = step;
        CurrentStepStatus = status;
    }

    public ProcessingStepStatus GetStatus(FileProcessingStep step)
    {
        // Every FileProcessingStep value read here needs a case; a value without one throws
        // ArgumentOutOfRangeException, which also makes FastTrackForCopying throw if that value
        // comes before Copy.
        return step switch
        {
            FileProcessingStep.RootScan => RootScan,
            FileProcessingStep.Fingerprint => Fingerprint,
            FileProcessingStep.Blacklist => CheckBlacklist,
            FileProcessingStep.Duplicates => CheckDuplicate,
            FileProcessingStep.Hashing => CalculateHash,
            FileProcessingStep.MediaInfo => GatherMediaInfo,
            FileProcessingStep.AvDump => AvDump,
            FileProcessingStep.Udp => AniDbFileData,
            FileProcessingStep.ProviderMappingLookup => MappingLookup,
            FileProcessingStep.ProviderTags => ProviderAnimeData,
            FileProcessingStep.RenameFile => RenameFile,
            FileProcessingStep.Copy => CopyFile,
            FileProcessingStep.AnidbDataUpload => UploadUserAnidbData,
            FileProcessingStep.PostCopyHash => CalculateHashPostCopy,
            FileProcessingStep.AnidbLookup => SaveAnidbData,
            FileProcessingStep.Delete => DeleteFile,
            _ => throw new ArgumentOutOfRangeException(nameof(step), step, null)
        };
    }

    /// <summary>
    ///     Sets the status of the step without making it the current step.
    /// </summary>
    public void SetStatus(FileProcessingStep step, ProcessingStepStatus status)
    {
        // The cases mirror GetStatus one for one; a step added to one switch and not the other
        // would store a status that could not be read back, or the reverse.
        switch (step)
        {
            case FileProcessingStep.RootScan:
                RootScan = status;
                break;
            case FileProcessingStep.Fingerprint:
                Fingerprint = status;
                break;
            case FileProcessingStep.Blacklist:
                CheckBlacklist = status;
                break;
            case FileProcessingStep.Duplicates:
                CheckDuplicate = status;
                break;
            case FileProcessingStep.Hashing:
                CalculateHash = status;
                break;
            case FileProcessingStep.MediaInfo:
                GatherMediaInfo = status;
                break;
            case FileProcessingStep.AvDump:
                AvDump = status;
                break;
            case FileProcessingStep.Udp:
                AniDbFileData = status;
                break;
            case FileProcessingStep.ProviderMappingLookup:
                MappingLookup = status;
                break;
            case FileProcessingStep.ProviderTags:
                ProviderAnimeData = status;
                break;
            case FileProcessingStep.RenameFile:
                RenameFile = status;
                break;
            case FileProcessingStep.Copy:
                CopyFile = status;
                break;
            case FileProcessingStep.AnidbDataUpload:
                UploadUserAnidbData = status;
                break;
            case FileProcessingStep.PostCopyHash:
                CalculateHashPostCopy = status;
                break;
            case FileProcessingStep.AnidbLookup:
                SaveAnidbData = status;
                break;
            case FileProcessingStep.Delete:
                DeleteFile = status;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(step), step, null);
        }
    }
}
