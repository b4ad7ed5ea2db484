using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace NorveRix.Controls.Shared.ResourcePathBuilder;

/// <summary>
/// The attribute keeps these one-line path compositions out of code coverage measurement.
/// </summary>
[ExcludeFromCodeCoverage]
public static class ResourcePathBuilder
{
    private const string Appx = "ms-appx:///";
    private const string MimetoControls = "NorveRix.Controls";
    private const string SmallIconFolder = "SmallIcons";
    /// <summary>
    /// Each nameof constant holds its own identifier text, so the folder name equals the constant's
    /// name, and renaming one of these constants changes the folder its paths point to.
    /// </summary>
    private const string FileState = nameof(FileState);
    private const string Feedback = nameof(Feedback);
    private const string Network = nameof(Network);
    private const string TicketStatus = nameof(TicketStatus);
    private const string Priority = nameof(Priority);
    private const string Services = nameof(Services);
    private const string Direction = nameof(Direction);
    private const string DataTypes = nameof(DataTypes);
    private const string ImportFlow = nameof(ImportFlow);
    private const string MediaPlayback = nameof(MediaPlayback);
    private const string DriveType = nameof(DriveType);
    private const string Mapping = nameof(Mapping);
    private const string RetrievalStrategy = nameof(RetrievalStrategy);
    private const string Roots = nameof(Roots);
    private const string Blacklist = nameof(Blacklist);
    private const string AnimeInformation = nameof(AnimeInformation);
    /// <summary>
    /// From here on, the folder text differs from the constant name. Operations, Status, Feedback
    /// and Handlers are used only beneath ImportFlow. ImportFlowFeedback has the same text as
    /// Feedback but gives a different path because it sits under ImportFlow.
    /// </summary>
    private const string ImportOperations = "Operations";
    private const string ImportStatus = "Status";
    private const string GeneralResourcePath = "General";
    private const string ImportFlowFeedback = "Feedback";
    private const string SourceLink = "SourceLink";
    private const string ImportHandlers = "Handlers";
    private const string FileDetails = "FileDetails";
    private const string FileSource = "FileSource";

    private static string GetSmallIconBasePath => $"{Appx}{MimetoControls}/{SmallIconFolder}";

    /// <summary>
    /// All single-folder methods follow this pattern. GetAnimeInformationIconPath("Duration.png")
    /// yields the base, then AnimeInformation, then Duration.png, joined by the directory
    /// separator. A null resourceName makes Path.Combine throw ArgumentNullException, and a rooted
    /// resourceName discards the base and folder parts.
    /// </summary>
    public static string GetAnimeInformationIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, AnimeInformation, resourceName);
    }

    public static string GetBlacklistIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Blacklist, resourceName);
    }

    public static string GetDataTypeIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, DataTypes, resourceName);
    }

    public static string GetDirectionIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Direction, resourceName);
    }

    public static string GetDriveTypeIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, DriveType, resourceName);
    }

    public static string GetFeedbackIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Feedback, resourceName);
    }

    public static string GetFileDetailsIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, FileDetails, resourceName);
    }

    public static string GetFileSourceIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, FileSource, resourceName);
    }

    public static string GetFileStateIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, FileState, resourceName);
    }

    public static string GetGeneralIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, GeneralResourcePath, resourceName);
    }

    /// <summary>
    /// Builds a three-level path of base, ImportFlow, Feedback and the file. GetFeedbackIconPath
    /// differs because it puts Feedback directly under the base.
    /// </summary>
    public static string GetImportFlowFeedbackIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, ImportFlow, ImportFlowFeedback, resourceName);
    }

    public static string GetImportFlowHandlerIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, ImportFlow, ImportHandlers, resourceName);
    }

    /// <summary>
    /// Points at the ImportFlow folder itself with no subfolder, beside the Operations, Status,
    /// Feedback and Handlers subfolders that the other ImportFlow methods target.
    /// </summary>
    public static string GetImportFlowIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, ImportFlow, resourceName);
    }

    public static string GetImportFlowOperationIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, ImportFlow, ImportOperations, resourceName);
    }

    public static string GetImportFlowStatusIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, ImportFlow, ImportStatus, resourceName);
    }

    public static string GetMappingIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Mapping, resourceName);
    }

    public static string GetMediaPlaybackIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, MediaPlayback, resourceName);
    }

    public static string GetNetworkIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Network, resourceName);
    }

    public static string GetPriorityIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Priority, resourceName);
    }

    public static string GetRetrievalStrategyIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, RetrievalStrategy, resourceName);
    }

    public static string GetRootIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Roots, resourceName);
    }

    public static string GetServicesIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, Services, resourceName);
    }

    /// <summary>
    /// Adds no category folder, so the file must lie directly in SmallIcons.
    /// </summary>
    public static string GetSmallIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, resourceName);
    }

    public static string GetSourceLinkIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, SourceLink, resourceName);
    }

    public static string GetTicketStatusIconPath(string resourceName)
    {
        return Path.Combine(GetSmallIconBasePath, TicketStatus, resourceName);
    }
}
