using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.FileProcessing.ImportFlow.Payloads;
using NorveRix.Models.FileProcessing.Payloads;
using NorveRix.Models.FileProcessing.Payloads.Components;
using NorveRix.Models.Roots;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.DependencyInjection;
using VaraniumSharp.Interfaces.Wrappers;

namespace NorveRix.Management.Managers.ImportFlow;

/// <summary>
/// Builds a ticket for one file operation: the root the file is on, the payload its steps fill in,
/// and the steps it goes through set to Waiting. Steps a processor arms on its own (AVDump,
/// post-copy hash) stay Skip here.
/// </summary>
[AutomaticContainerRegistration(typeof(IProcessingTicketFactory), ServiceReuse.Singleton)]
public sealed class ProcessingTicketFactory : IProcessingTicketFactory
{
    private static readonly FileProcessingStep[] ImportSteps =
    [
        FileProcessingStep.Fingerprint, FileProcessingStep.Blacklist, FileProcessingStep.Duplicates,
        FileProcessingStep.Hashing, FileProcessingStep.MediaInfo, FileProcessingStep.Udp,
        FileProcessingStep.ProviderMappingLookup, FileProcessingStep.ProviderTags, FileProcessingStep.RenameFile,
        FileProcessingStep.Copy, FileProcessingStep.AnidbDataUpload
    ];

    /// <summary>
    /// A file already in the collection is looked up again and its entry updated where it lies, so
    /// the blacklist and duplicate checks (which would find the file itself) and the copy are left out.
    /// </summary>
    private static readonly FileProcessingStep[] ForcedUpdateSteps =
    [
        FileProcessingStep.Fingerprint, FileProcessingStep.Hashing, FileProcessingStep.MediaInfo,
        FileProcessingStep.Udp, FileProcessingStep.ProviderMappingLookup, FileProcessingStep.ProviderTags,
        FileProcessingStep.RenameFile, FileProcessingStep.AnidbDataUpload, FileProcessingStep.AnidbLookup
    ];

    /// <summary>
    /// The root manager is built after this factory (it hands the factory its root lookup), so it is
    /// resolved when a ticket is made.
    /// </summary>
    private readonly IContainerFactoryWrapper _container;

    private readonly IFileWrapper _fileWrapper;

    /// <summary>
    /// Stays null until InjectMethods is called; until then every ticket has no root.
    /// </summary>
    private Func<string, DomainStorageRoot?>? _getRootForPathFunc;

    public ProcessingTicketFactory(IFileWrapper fileWrapper, IContainerFactoryWrapper container)
    {
        _fileWrapper = fileWrapper;
        _container = container;
    }

    public ProcessingTicket CreateProcessingTicket(string filePath, FileOperation fileOperation)
    {
        var root = _getRootForPathFunc?.Invoke(filePath);

        (object Payload, FileProcessingStep[] Steps) content = fileOperation switch
        {
            FileOperation.RootScan => (new RootScanPayload(), [FileProcessingStep.RootScan]),
            FileOperation.Import or FileOperation.Copy or FileOperation.Restore =>
                (new FileAddPayload(filePath) { TargetDetails = GetTarget(filePath, root) }, ImportSteps),
            FileOperation.AddOrUpdateForced =>
                (new FileAddPayload(filePath)
                {
                    ForceUdpRetrieval = true, TargetDetails = GetTarget(filePath, root)
                }, ForcedUpdateSteps),
            FileOperation.Update => (new RenamedFilePayload(),
                [FileProcessingStep.Fingerprint, FileProcessingStep.RenameFile]),
            // A file that is still on disk is moved away and removed from the collection; one that
            // is gone only loses its collection entry.
            FileOperation.Delete => (_fileWrapper.FileExists(filePath)
                ? new FileDeletePayload(filePath)
                : new FileDeletedPayload(filePath), [FileProcessingStep.Delete]),
            FileOperation.Blacklist => (new BlacklistPayload(), [FileProcessingStep.Delete]),
            _ => throw new ArgumentOutOfRangeException(nameof(fileOperation), fileOperation, null)
        };

        var ticket = new ProcessingTicket(filePath, fileOperation, root, content.Payload)
        {
            Priority = TicketPriority.Normal
        };

        foreach (var step in content.Steps)
        {
            ticket.Steps.SetStatus(step, ProcessingStepStatus.Waiting);
        }

        return ticket;
    }

    public void InjectMethods(Func<string, DomainStorageRoot?> getRootForPath)
    {
        _getRootForPathFunc = getRootForPath;
    }

    /// <summary>
    /// A file on a collection root stays where it lies, so its target is its own folder on that
    /// root. A drop zone file goes to the folder of the first Primary root in root order. Files
    /// outside every root get no target here.
    /// </summary>
    private TargetDetails? GetTarget(string filePath, DomainStorageRoot? root)
    {
        if (root?.RootType == RootType.DropZone)
        {
            var primary = _container.Resolve<IRootManager>().Roots.Where(x => x.RootType == RootType.Primary)
                .MinBy(x => x.RootOrder);
            return primary is null ? null : new TargetDetails(primary.RootType, primary.Id, primary.Directory);
        }

        if (root is null)
        {
            return null;
        }

        return new TargetDetails(root.RootType, root.Id, Path.GetDirectoryName(filePath) ?? string.Empty)
        {
            TargetFilename = Path.GetFileName(filePath)
        };
    }
}
