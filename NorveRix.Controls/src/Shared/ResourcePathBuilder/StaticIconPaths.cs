/*
 * Exposes each small icon used by the controls as a read-only property that passes a file name to
 * one ResourcePathBuilder method. The method chosen decides the folder part of the icon's ms-appx
 * path. Most file names are private constants here, but the import operation and import status
 * icons take theirs from ResourceNames. The properties hold no state and rebuild the path on every
 * read. To add an icon, declare its file name and call the builder method whose folder holds that
 * file.
 */
using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.Shared.ResourcePathBuilder;

[ExcludeFromCodeCoverage]
public static class StaticIconPaths
{
    /// <summary>
    /// Each constant's text, extension included, is used unchanged as the last path segment, so it
    /// has to match the packaged file name exactly; .png and .svg files are mixed.
    /// </summary>
    private const string Title = "Title.png";
    private const string Episodes = "Episodes.png";
    private const string Fingerprint = "blacklist_fingerprint.png";
    private const string Reason = "blacklist_reason.png";
    private const string BlacklistImport = "blacklist_import.png";
    private const string BlacklistExport = "blacklist_export.png";
    /// <summary>
    /// Deleted.svg is served from the RetrievalStrategy folder (see DeletedIcon), not from General
    /// or directly from SmallIcons.
    /// </summary>
    private const string Deleted = "Deleted.svg";
    private const string ImportDrive = "import-drive.png";
    private const string PrimaryToken = "import-primary-token.png";
    private const string SecondaryToken = "import-secondary-token.png";
    private const string GenericToken = "import-token.png";
    private const string Anidb = "anidb.png";
    private const string AniList = "anilist.png";
    private const string GeneralClose = "general-close.svg";
    private const string ImportOperation = "import_operation.png";
    private const string ImportCurrentOperation = "import_current.png";
    private const string ImportDirectory = "import_directory.png";
    private const string ImportFile = "import_file.png";
    private const string HashEd2K = "hash_ed2k.png";
    private const string HashCrc = "hash_crc.png";
    private const string HashXxHash = "hash_xxHash.png";
    private const string HashMethod = "hash_method.png";
    private const string FileSize = "hash_filesize.png";
    private const string EpisodeType = "Type.png";
    private const string SubGroup = "Subgroup.png";
    private const string Refresh = "SourceRefresh.svg";
    private const string Clear = "import_clear.png";
    private const string RemoveFromBlacklist = "blacklist_remove.png";
    private const string AddToBlacklist = "blacklist_add.png";
    private const string IgnoreDuplicate = "import_ignore_duplicate.png";
    private const string SkipRename = "import_skip_rename.png";
    private const string FileServer = "file_server.png";
    private const string FileEpisodeNumber = "file_episode_number.png";
    private const string Duration = "Duration.png";
    /// <summary>
    /// This holds the file name "file_source.png", which resolves under the FileDetails folder;
    /// this class never calls ResourcePathBuilder's FileSource-folder method.
    /// </summary>
    private const string FileSource = "file_source.png";
    private const string FileResolution = "file_resolution.png";
    private const string FileIntentionalDuplicate = "file_intentional_duplicate.png";
    private const string FileAudioLanguage = "file_audio_language.png";
    private const string FileImportDate = "file_import_date.png";
    private const string FeedbackSelected = "feedback_selected.png";
    private const string TotalItems = "total_items.png";
    /// <summary>
    /// The Calendar icon is the file AirDate.png, placed directly under SmallIcons through
    /// GetSmallIconPath.
    /// </summary>
    private const string Calendar = "AirDate.png";
    private const string Maintenance = "maintenance.png";

    /// <summary>
    /// The file name comes from ResourceNames, and the folder is ImportFlow/Operations, so the path
    /// is base, ImportFlow, Operations, then the value of ResourceNames.Add.
    /// </summary>
    public static string AddIcon => ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Add);
    public static string AddToBlacklistIcon => ResourcePathBuilder.GetBlacklistIconPath(AddToBlacklist);
    public static string AnidbIcon => ResourcePathBuilder.GetServicesIconPath(Anidb);
    public static string AniListIcon => ResourcePathBuilder.GetServicesIconPath(AniList);
    public static string BlacklistExportIcon => ResourcePathBuilder.GetBlacklistIconPath(BlacklistExport);
    public static string BlacklistImportIcon => ResourcePathBuilder.GetBlacklistIconPath(BlacklistImport);
    public static string CalendarIcon => ResourcePathBuilder.GetSmallIconPath(Calendar);
    public static string ClearIcon => ResourcePathBuilder.GetImportFlowHandlerIconPath(Clear);
    public static string CloseIcon => ResourcePathBuilder.GetGeneralIconPath(GeneralClose);
    public static string DeletedIcon => ResourcePathBuilder.GetRetrievalStrategyIconPath(Deleted);
    public static string DriveIcon => ResourcePathBuilder.GetImportFlowIconPath(ImportDrive);
    public static string DurationIcon => ResourcePathBuilder.GetAnimeInformationIconPath(Duration);
    public static string EpisodeIcon => ResourcePathBuilder.GetAnimeInformationIconPath(Episodes);
    public static string EpisodeTypeIcon => ResourcePathBuilder.GetAnimeInformationIconPath(EpisodeType);
    public static string FeedbackSelectedIcon => ResourcePathBuilder.GetFeedbackIconPath(FeedbackSelected);
    public static string FileAudioLanguageIcon => ResourcePathBuilder.GetFileDetailsIconPath(FileAudioLanguage);
    public static string FileEpisodeNumberIcon => ResourcePathBuilder.GetFileDetailsIconPath(FileEpisodeNumber);
    public static string FileImportDateIcon => ResourcePathBuilder.GetFileDetailsIconPath(FileImportDate);

    public static string FileIntentionalDuplicateIcon =>
        ResourcePathBuilder.GetFileDetailsIconPath(FileIntentionalDuplicate);

    public static string FileResolutionIcon => ResourcePathBuilder.GetFileDetailsIconPath(FileResolution);
    public static string FileServerIcon => ResourcePathBuilder.GetFileDetailsIconPath(FileServer);
    /// <summary>
    /// The hash_filesize.png file is placed in ImportFlow/Feedback next to the hash icons, not in
    /// FileDetails next to the other file properties.
    /// </summary>
    public static string FileSizeIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(FileSize);
    public static string FileSourceIcon => ResourcePathBuilder.GetFileDetailsIconPath(FileSource);
    public static string FingerprintIcon => ResourcePathBuilder.GetBlacklistIconPath(Fingerprint);
    public static string GenericTokenIcon => ResourcePathBuilder.GetImportFlowIconPath(GenericToken);
    public static string HashCrcIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(HashCrc);
    public static string HashEd2KIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(HashEd2K);
    public static string HashMethodIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(HashMethod);
    public static string HashXxHashIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(HashXxHash);
    public static string IgnoreDuplicateIcon => ResourcePathBuilder.GetImportFlowHandlerIconPath(IgnoreDuplicate);
    /// <summary>
    /// The six import status properties carry no Icon suffix. Each one resolves into
    /// ImportFlow/Status, with its file name taken from ResourceNames.
    /// </summary>
    public static string ImportComplete => ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusComplete);

    public static string ImportCurrentOperationIcon =>
        ResourcePathBuilder.GetImportFlowFeedbackIconPath(ImportCurrentOperation);

    public static string ImportDirectoryIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(ImportDirectory);
    public static string ImportError => ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusError);
    public static string ImportFileIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(ImportFile);
    public static string ImportOperationIcon => ResourcePathBuilder.GetImportFlowFeedbackIconPath(ImportOperation);
    public static string ImportRunning => ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusRunning);
    public static string ImportWaiting => ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWaiting);

    public static string ImportWaitingForFeedback =>
        ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusFeedback);

    public static string ImportWontRun => ResourcePathBuilder.GetImportFlowStatusIconPath(ResourceNames.StatusWontRun);
    /// <summary>
    /// The qualified StaticIconPaths.Maintenance names the same private constant as the unqualified
    /// form would, and the icon sits directly under SmallIcons.
    /// </summary>
    public static string MaintenanceIcon => ResourcePathBuilder.GetSmallIconPath(StaticIconPaths.Maintenance);
    public static string PrimaryTokenIcon => ResourcePathBuilder.GetImportFlowIconPath(PrimaryToken);
    public static string ReasonIcon => ResourcePathBuilder.GetBlacklistIconPath(Reason);
    public static string RefreshIcon => ResourcePathBuilder.GetSourceLinkIconPath(Refresh);
    public static string RemoveFromBlacklistIcon => ResourcePathBuilder.GetBlacklistIconPath(RemoveFromBlacklist);
    /// <summary>
    /// RemoveIcon uses ResourceNames.Delete as its file name, placed in ImportFlow/Operations.
    /// </summary>
    public static string RemoveIcon => ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Delete);
    public static string RenameIcon => ResourcePathBuilder.GetImportFlowOperationIconPath(ResourceNames.Rename);
    public static string SecondaryTokenIcon => ResourcePathBuilder.GetImportFlowIconPath(SecondaryToken);
    public static string SkipRenameIcon => ResourcePathBuilder.GetImportFlowHandlerIconPath(SkipRename);
    public static string SubGroupIcon => ResourcePathBuilder.GetAnimeInformationIconPath(SubGroup);
    public static string TitleIcon => ResourcePathBuilder.GetDataTypeIconPath(Title);
    /// <summary>
    /// TotalItemsIcon sits in the ImportFlow folder itself, unlike the feedback, handler and status
    /// icons, which live in its subfolders.
    /// </summary>
    public static string TotalItemsIcon => ResourcePathBuilder.GetImportFlowIconPath(TotalItems);
}
