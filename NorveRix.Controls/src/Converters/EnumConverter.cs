using NorveRix.Controls.Shared.ResourcePathBuilder;
using NorveRix.Management.Enumerations;
using NorveRix.Models.Enumerations;
using NorveRix.Models.AnimeMapping;
using MisakaNetwork.TransferModels.Enumerations;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using System.Diagnostics.CodeAnalysis;
using DataProviders = NorveRix.Models.Enumerations.DataProviders;
using DriveType = NorveRix.Models.Enumerations.DriveType;

namespace NorveRix.Controls.Converters;

/// <summary>
/// Made of static mapping methods that bindings can call directly. Some converters throw on
/// unlisted enum values and others fall back to a default icon. Check which behavior a method has
/// before adding enum members.
/// </summary>
[ExcludeFromCodeCoverage]
public static class EnumConverter
{
    /// <summary>
    ///     A method for converting a Boolean value to a an image for a processing status
    /// </summary>
    /// <param name="value">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertBooleanToImportProcessingIcon(bool value)
    {
        return GetImageSourceForUri(value
            ? ResourcePathBuilder.GetImportFlowIconPath(ResourceNames.ImportCanProcess)
            : ResourcePathBuilder.GetImportFlowIconPath(ResourceNames.ImportCannotProcess));
    }

    /// <summary>
    ///     A method for converting a Boolean value to a an image for a connection status
    /// </summary>
    /// <param name="value">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertBoolToMediaPlayerConnection(bool value)
    {
        return GetImageSourceForUri(value
            ? ResourcePathBuilder.GetMediaPlaybackIconPath(ResourceNames.Connect)
            : ResourcePathBuilder.GetMediaPlaybackIconPath(ResourceNames.Disconnect));
    }

    /// <summary>
    ///     A method for converting a PlayerStateEnum value to a an image for a play/pause status
    /// </summary>
    /// <param name="state">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertPlayerStateToPlayPauseIcon(PlayerStateEnums? state)
    {
        return GetImageSourceForUri(state == PlayerStateEnums.Playing
            ? ResourcePathBuilder.GetMediaPlaybackIconPath(ResourceNames.Pause)
            : ResourcePathBuilder.GetMediaPlaybackIconPath(ResourceNames.Play));
    }

    /// <summary>
    ///     A method for converting a DataTypes value to a an image for a data type
    /// </summary>
    /// <param name="typeToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertDataTypeToImage(DataTypes typeToConvert)
    {
        string imagePath;
        switch (typeToConvert)
        {
            case DataTypes.Anime:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.Anime);
                break;
            case DataTypes.Character:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.Character);
                break;
            case DataTypes.Seiyuu:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.Seiyuu);
                break;
            case DataTypes.Episode:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.Episode);
                break;
            case DataTypes.User:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.User);
                break;
            case DataTypes.Titles:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.Title);
                break;
            case DataTypes.Mapping:
                imagePath = ResourcePathBuilder.GetDataTypeIconPath(ResourceNames.Mapping);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(typeToConvert), typeToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    /// Returns display text for the bus types whose enum names aren't readable as they are. Every
    /// other value is shown as its enum name.
    /// </summary>
    public static string ConvertDriveBusForDisplay(DriveBus busType)
    {
        return busType switch
        {
            DriveBus.FibreChannel => "Fibre Channel",
            DriveBus.FileBackedVirtualDrive => "File Backed Virtual",
            DriveBus.Spaces => "Storage Spaces",
            DriveBus.Ieee1394 => "1394",
            _ => busType.ToString()
        };
    }

    /// <summary>
    /// HDD and SSD are written in upper case, and the underscored names get hand-written text.
    /// Other values keep their enum name as it is.
    /// </summary>
    public static string ConvertDriveTypeForDisplay(DriveType driveType)
    {
        return driveType switch
        {
            DriveType.Spinning => "HDD",
            DriveType.SolidState => "SSD",
            DriveType.Nvme => "NVMe SSD",
            DriveType.Storage_Space => "Storage Space",
            _ => driveType.ToString()
        };
    }

    /// <summary>
    ///     A method for converting a DriveType value to a an image for a drive type
    /// </summary>
    /// <param name="typeToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertDriveTypeToImage(DriveType typeToConvert)
    {
        string imagePath;
        switch (typeToConvert)
        {
            case DriveType.Spinning:
                imagePath = ResourcePathBuilder.GetDriveTypeIconPath(ResourceNames.HardDiskDrive);
                break;
            case DriveType.SolidState:
                imagePath = ResourcePathBuilder.GetDriveTypeIconPath(ResourceNames.SolidStateDrive);
                break;
            case DriveType.Unspecified:
                imagePath = ResourcePathBuilder.GetDriveTypeIconPath(ResourceNames.OtherDrive);
                break;
            case DriveType.Unknown:
                imagePath = ResourcePathBuilder.GetDriveTypeIconPath(ResourceNames.UnknownDrive);
                break;
            case DriveType.Nvme:
                imagePath = ResourcePathBuilder.GetDriveTypeIconPath(ResourceNames.NvmeSsd);
                break;
            case DriveType.Storage_Space:
                imagePath = ResourcePathBuilder.GetDriveTypeIconPath(ResourceNames.WindowsStorageSpace);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(typeToConvert), typeToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a FileOperation value to a an image for an operation for recognized importing
    /// </summary>
    /// <param name="fileOperation">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertFileOperationToImage(FileOperation fileOperation)
    {
        string imagePath;
        switch (fileOperation)
        {
            case FileOperation.RootScan:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.RootScan);
                break;
            case FileOperation.Import:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Add);
                break;
            case FileOperation.Update:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Rename);
                break;
            case FileOperation.Restore:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.ImportDeleted);
                break;
            case FileOperation.Delete:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Delete);
                break;
            case FileOperation.Blacklist:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Blacklist);
                break;
            case FileOperation.AddOrUpdateForced:
                imagePath = ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.LookupOnAnidb);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(fileOperation), fileOperation, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a FileState value to an image for a file's validation status
    /// </summary>
    /// <param name="stateToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertFileStateToImage(FileState stateToConvert)
    {
        string imagePath;
        switch (stateToConvert)
        {
            case FileState.Complete:
                imagePath = ResourcePathBuilder.GetFileStateIconPath(ResourceNames.Complete);
                break;
            case FileState.Incomplete:
                imagePath = ResourcePathBuilder.GetFileStateIconPath(ResourceNames.Incomplete);
                break;
            case FileState.Missing:
                imagePath = ResourcePathBuilder.GetFileStateIconPath(ResourceNames.Missing);
                break;
            case FileState.NoCollectionSettings:
                imagePath = ResourcePathBuilder.GetFileStateIconPath(ResourceNames.NoCollectionFiles);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(stateToConvert), stateToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a MappingLocation value to an image for the type of mapping being used
    /// </summary>
    /// <param name="location">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertMappingLocationToImage(MappingLocation location)
    {
        string imagePath;
        switch (location)
        {
            case MappingLocation.Local:
                imagePath = ResourcePathBuilder.GetMappingIconPath(ResourceNames.LocalMapping);
                break;
            case MappingLocation.Synchronized:
                imagePath = ResourcePathBuilder.GetMappingIconPath(ResourceNames.SynchronizedMapping);
                break;
            case MappingLocation.Remote:
                imagePath = ResourcePathBuilder.GetMappingIconPath(ResourceNames.RemoteMapping);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(location), location, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a NetworkStatus value to an image for the user's network state
    /// </summary>
    /// <param name="statusToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertNetworkStatusToImage(NetworkStatus statusToConvert)
    {
        string imagePath;
        switch (statusToConvert)
        {
            case NetworkStatus.Connected:
                imagePath = ResourcePathBuilder.GetNetworkIconPath(ResourceNames.Connected);
                break;
            case NetworkStatus.Disconnected:
                imagePath = ResourcePathBuilder.GetNetworkIconPath(ResourceNames.Disconnected);
                break;
            case NetworkStatus.Reconnecting:
                imagePath = ResourcePathBuilder.GetNetworkIconPath(ResourceNames.Reconnecting);
                break;
            case NetworkStatus.Connecting:
                imagePath = ResourcePathBuilder.GetNetworkIconPath(ResourceNames.Connecting);
                break;
            case NetworkStatus.NoToken:
                imagePath = ResourcePathBuilder.GetNetworkIconPath(ResourceNames.NotAuthorized);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(statusToConvert), statusToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a TicketPriority value to an image for the priority of a Ticket on MimetoStats.
    /// </summary>
    /// <param name="statusToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertPriorityToImage(TicketPriority statusToConvert)
    {
        string imagePath;
        switch (statusToConvert)
        {
            case TicketPriority.Instant:
                imagePath = ResourcePathBuilder.GetPriorityIconPath(ResourceNames.PriorityInstant);
                break;
            case TicketPriority.High:
                imagePath = ResourcePathBuilder.GetPriorityIconPath(ResourceNames.PriorityHigh);
                break;
            case TicketPriority.Medium:
                imagePath = ResourcePathBuilder.GetPriorityIconPath(ResourceNames.PriorityMedium);
                break;
            default:
                imagePath = ResourcePathBuilder.GetPriorityIconPath(ResourceNames.PriorityLow);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a ProcessingStepStatus value to an image for a Processing Step's current status
    /// </summary>
    /// <param name="statusToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertProcessingStepStatusToImage(ProcessingStepStatus statusToConvert)
    {
        string imagePath;
        switch (statusToConvert)
        {
            case ProcessingStepStatus.InProgress:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusRunning);
                break;
            case ProcessingStepStatus.Feedback:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusFeedback);
                break;
            case ProcessingStepStatus.Failed:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusError);
                break;
            case ProcessingStepStatus.Waiting:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWaiting);
                break;
            case ProcessingStepStatus.Success:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusComplete);
                break;
            case ProcessingStepStatus.Skip:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWontRun);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(statusToConvert), statusToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a Provider value to an image for the metadata provider associated with a ticket
    /// </summary>
    /// <param name="provider">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertProviderToImage(DataProviders provider)
    {
        string imagePath;
        switch (provider)
        {
            case DataProviders.AniList:
                imagePath = ResourcePathBuilder.GetServicesIconPath(ResourceNames.AniList);
                break;
            case DataProviders.Anidb:
                imagePath = ResourcePathBuilder.GetServicesIconPath(ResourceNames.Anidb);
                break;
            case DataProviders.Mal:
                imagePath = ResourcePathBuilder.GetServicesIconPath(ResourceNames.Mal);
                break;
            default:
                imagePath = ResourcePathBuilder.GetServicesIconPath(ResourceNames.MisakaNetwork);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a RetrievalStrategy value to an image for a Ticket Log's data processing
    /// </summary>
    /// <param name="strategyToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource? ConvertRetrievalStrategyToImage(RetrievalStrategy? strategyToConvert)
    {
        if (strategyToConvert == null)
            return null;

        string imagePath;
        switch (strategyToConvert)
        {
            case RetrievalStrategy.Cached:
                imagePath = ResourcePathBuilder.GetRetrievalStrategyIconPath(ResourceNames.Cached);
                break;
            case RetrievalStrategy.Fresh:
                imagePath = ResourcePathBuilder.GetRetrievalStrategyIconPath(ResourceNames.Fresh);
                break;
            case RetrievalStrategy.Deleted:
                imagePath = ResourcePathBuilder.GetRetrievalStrategyIconPath(ResourceNames.Deleted);
                break;
            case RetrievalStrategy.NoData:
                imagePath = ResourcePathBuilder.GetRetrievalStrategyIconPath(ResourceNames.NoData);
                break;
            // Any strategy not listed above is treated as an error for display purposes rather
            // than throwing.
            default:
                imagePath = ResourcePathBuilder.GetRetrievalStrategyIconPath(ResourceNames.RetrievalError);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a bool value to an image for whether a root is locked or not
    /// </summary>
    /// <param name="isLocked">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertRootLockStatusToImage(bool isLocked)
    {
        return GetImageSourceForUri(isLocked
            ? ResourcePathBuilder.GetRootIconPath(ResourceNames.LockedRoot)
            : ResourcePathBuilder.GetRootIconPath(ResourceNames.UnlockedRoot));
    }

    /// <summary>
    ///     A method for converting a RootType value to an image for the user's root settings type
    /// </summary>
    /// <param name="typeToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertRootTypeToImage(RootType typeToConvert)
    {
        string imagePath;
        switch (typeToConvert)
        {
            case RootType.Primary:
                imagePath = ResourcePathBuilder.GetRootIconPath(ResourceNames.PrimaryRoot);
                break;
            case RootType.Secondary:
                imagePath = ResourcePathBuilder.GetRootIconPath(ResourceNames.SecondaryRoot);
                break;
            case RootType.CurrentlyCollecting:
                imagePath = ResourcePathBuilder.GetRootIconPath(ResourceNames.CurrentlyCollectingRoot);
                break;
            case RootType.DropZone:
                imagePath = ResourcePathBuilder.GetRootIconPath(ResourceNames.DropZoneRoot);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(typeToConvert), typeToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a Source value to an image for the source of the file
    /// </summary>
    /// <param name="sourceToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertSourceToImage(Sources sourceToConvert)
    {
        string imagePath;
        switch (sourceToConvert)
        {
            case Sources.BluRay:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.BluRaySource);
                break;
            case Sources.Dtv:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.Dtv);
                break;
            case Sources.DVD:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.DvdSource);
                break;
            case Sources.Hdtv:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.HdtvSource);
                break;
            case Sources.NoFiles:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.NoFileSource);
                break;
            case Sources.Multi:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.MultiSource);
                break;
            case Sources.TV:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.TvSource);
                break;
            case Sources.Unknown:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.UnknownSource);
                break;
            case Sources.Web:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.WebSource);
                break;
            // Values that match no case above end up here with the same icon as Sources.Unknown.
            default:
                imagePath = ResourcePathBuilder.GetFileSourceIconPath(ResourceNames.UnknownSource);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }


    /// <summary>
    ///     A method for converting a Source value to the proper text value
    /// </summary>
    /// <param name="sourceToConvert">The value to check</param>
    /// <returns>The converted string value</returns>
    public static string ConvertSourceToText(Sources sourceToConvert)
    {
        return sourceToConvert switch
        {
            Sources.BluRay => "Blu-ray",
            Sources.DVD => "DVD",
            Sources.Dtv => "DTV",
            Sources.Hdtv => "HDTV",
            Sources.NoFiles => "No Files",
            Sources.Multi => "Multiple Sources",
            Sources.TV => "TV",
            Sources.Web => "Web",
            Sources.Unknown => "Unknown",
            _ => StaticStrings.Unknown
        };
    }

    /// <summary>
    ///     A method for converting a value to an image for whether a ticket is sent or recieved by NORVERIX
    /// </summary>
    /// <param name="directionToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertTicketDirectionToImage(TicketDirection directionToConvert)
    {
        string imagePath;
        switch (directionToConvert)
        {
            case TicketDirection.Push:
                imagePath = ResourcePathBuilder.GetDirectionIconPath(ResourceNames.Upload);
                break;
            case TicketDirection.Pull:
                imagePath = ResourcePathBuilder.GetDirectionIconPath(ResourceNames.Download);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(directionToConvert), directionToConvert, null);
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     Converts a ticket log's execution status to an image for display
    /// </summary>
    /// <param name="executionState">The value to check</param>
    /// <returns>An image that provides the URI for the status icon</returns>
    public static ImageSource ConvertTicketLogStatus(OperationState executionState)
    {
        string imagePath;
        switch (executionState)
        {
            case OperationState.Success:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusComplete);
                break;
            case OperationState.InProgress:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWaiting);
                break;
            case OperationState.Skip:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWontRun);
                break;
            case OperationState.Failed:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusError);
                break;
            default:
                imagePath = ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWontRun);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a TicketState value to an image for the status of a ticket.
    /// </summary>
    /// <param name="statusToConvert">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertTicketStatusToImage(TicketState statusToConvert)
    {
        string imagePath;
        switch (statusToConvert)
        {
            case TicketState.Queued:
            case TicketState.Created:
                imagePath = ResourcePathBuilder.GetTicketStatusIconPath(ResourceNames.Waiting);
                break;
            case TicketState.Processing:
                imagePath = ResourcePathBuilder.GetTicketStatusIconPath(ResourceNames.InFlight);
                break;
            case TicketState.Failed:
                imagePath = ResourcePathBuilder.GetTicketStatusIconPath(ResourceNames.Error);
                break;
            case TicketState.Completed:
                imagePath = ResourcePathBuilder.GetTicketStatusIconPath(ResourceNames.Success);
                break;
            default:
                imagePath = ResourcePathBuilder.GetTicketStatusIconPath(ResourceNames.Waiting);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    ///     A method for converting a client string value to an image for the data's origin
    /// </summary>
    /// <param name="clientString">The value to check</param>
    /// <returns>An ImageSource that provides the URI of an image.</returns>
    public static ImageSource ConvertToClientImage(string clientString)
    {
        string imagePath;
        switch (clientString)
        {
            case "NORVERIX":
                imagePath = ResourcePathBuilder.GetMappingIconPath(ResourceNames.NorveRix);
                break;
            case "MIMETO-NG":
                imagePath = ResourcePathBuilder.GetMappingIconPath(ResourceNames.MimetoNg);
                break;
            default:
                imagePath = ResourcePathBuilder.GetMappingIconPath(ResourceNames.Unknown);
                break;
        }

        return GetImageSourceForUri(imagePath);
    }

    /// <summary>
    /// Builds the text that explains how a mapping was made. Only the three auto-map types include
    /// the mapper version, each on its own line after "\r\n". Unlisted mapping types get an empty
    /// string rather than an exception, so a new MappingTypes value shows blank text until a case
    /// is added for it.
    /// </summary>
    public static string GetAutoMapperDescription(DomainAnimeMapping mapping)
    {
        // The match is only on MappingType, so AlgorithmVersion is read only for auto-mapped
        // entries. A user-created mapping never shows its version.
        return mapping.MappingType switch
        {
            MappingTypes.UserCreated => "Mapping was created by a user",
            MappingTypes.HighConfidenceAutoMap => $"Auto-mapped with high confidence level. This type of mapping is used in cases where a single AniDB anime maps to a single provider anime. \r\nMapper version: {mapping.AlgorithmVersion}",
            MappingTypes.MehConfidenceAutoMap => $"Auto-mapped with a medium confidence level. This type of mapping is used in cases where an AniDB anime maps to multiple provider anime and the show is ongoing or the episode count is known. \r\nMapper version: {mapping.AlgorithmVersion}",
            MappingTypes.LowConfidenceAutoMap => $"Auto-mapped with low confidence level. This type of mapping is used when none of the other mappings could be used. \r\nMapper version: {mapping.AlgorithmVersion}",
            _ => ""
        };
    }

    /// <summary>
    /// Shared by every image converter here, so a change to how a URI becomes an ImageSource
    /// affects every icon this class produces.
    /// </summary>
    private static ImageSource GetImageSourceForUri(string uriToUse)
    {
        // Picks the image type by file extension: paths ending in ".svg" become an SvgImageSource
        // and all others a BitmapImage. The check is case-sensitive, so a path ending in ".SVG"
        // goes to BitmapImage. new Uri throws UriFormatException unless the path is an absolute
        // URI, so every ResourcePathBuilder path must be absolute.
        return uriToUse.EndsWith(".svg") ? new SvgImageSource(new Uri(uriToUse)) : new BitmapImage(new Uri(uriToUse));
    }
}
