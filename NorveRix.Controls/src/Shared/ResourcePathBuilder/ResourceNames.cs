using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.Shared.ResourcePathBuilder;

[ExcludeFromCodeCoverage]
public static class ResourceNames
{
	/// <summary>
	/// FilesComplete.svg
	/// </summary>
	public static string Complete => "FilesComplete.svg";

	/// <summary>
	/// FilesIncomplete.svg
	/// </summary>
	public static string Incomplete => "FilesIncomplete.svg";

	/// <summary>
	/// FilesMissing.svg
	/// </summary>
	public static string Missing => "FilesMissing.svg";

	/// <summary>
	/// FilesNoFiles.svg
	/// </summary>
	public static string NoCollectionFiles => "FilesNoFiles.svg";

	/// <summary>
	/// import_add.png
	/// </summary>
	public static string Add => "import_add.png";

	/// <summary>
	///  import_blacklist.png
	/// </summary>
	public static string Blacklist => "import_blacklist.png";

	/// <summary>
	/// import_remove.png
	/// </summary>
	public static string Delete => "import_remove.png";

	/// <summary>
	/// import_removed.png
	/// </summary>
	public static string ImportDeleted => "import_removed.png";

	/// <summary>
	/// import_can_process.png
	/// </summary>
	public static string ImportCanProcess => "import_can_process.png";

	/// <summary>
	/// import_cannot_process.png
	/// </summary>
	public static string ImportCannotProcess => "import_cannot_process.png";

	/// <summary>
	/// import_lookup.png
	/// </summary>
	public static string LookupOnAnidb => "import_lookup.png";

	/// <summary>
	/// import_rename.png
	/// </summary>
	public static string Rename => "import_rename.png";

	/// <summary>
	/// import_rootscan.png
	/// </summary>
	public static string RootScan => "import_rootscan.png";

	/// <summary>
	/// import-flow-completed.png
	/// </summary>
	public static string StatusComplete => "import-flow-completed.png";

	/// <summary>
	/// import-flow-error.png
	/// </summary>
	public static string StatusError => "import-flow-error.png";

	/// <summary>
	/// import-flow-feedback.png
	/// </summary>
	public static string StatusFeedback => "import-flow-feedback.png";

	/// <summary>
	/// import-flow-running.png
	/// </summary>
	public static string StatusRunning => "import-flow-running.png";

	/// <summary>
	/// import-flow-waiting.png
	/// </summary>
	public static string StatusWaiting => "import-flow-waiting.png";

	/// <summary>
	/// import-flow-wont-run.png
	/// </summary>
	public static string StatusWontRun => "import-flow-wont-run.png";

	/// <summary>
	/// NetworkConnected.png
	/// </summary>
	public static string Connected => "NetworkConnected.png";

	/// <summary>
	/// NetworkConnecting.png
	/// </summary>
	public static string Connecting => "NetworkConnecting.png";

	/// <summary>
	/// NetworkDisconnected.png
	/// </summary>
	public static string Disconnected => "NetworkDisconnected.png";

	/// <summary>
	/// NotAuthorized.png
	/// </summary>
	public static string NotAuthorized => "NotAuthorized.png";

	/// <summary>
	/// NetworkReconnecting.png
	/// </summary>
	public static string Reconnecting => "NetworkReconnecting.png";

	/// <summary>
	/// root_currently_collecting.png
	/// </summary>
	public static string CurrentlyCollectingRoot => "root_currently_collecting.png";

	/// <summary>
	/// root_dropzone.png
	/// </summary>
	public static string DropZoneRoot => "root_dropzone.png";

	/// <summary>
	/// root_lock.png
	/// </summary>
	public static string LockedRoot => "root_lock.png";

	/// <summary>
	/// root_primary.png
	/// </summary>
	public static string PrimaryRoot => "root_primary.png";

	/// <summary>
	/// root_secondary.png
	/// </summary>
	public static string SecondaryRoot => "root_secondary.png";

	/// <summary>
	/// root_not_locked.png
	/// </summary>
	public static string UnlockedRoot => "root_not_locked.png";

	/// <summary>
	/// AirDate.png
	/// </summary>
	public static string AirDate => "AirDate.png";

	/// <summary>
	/// NoFiles.png
	/// </summary>
	public static string NoFiles => "NoFiles.png";

	/// <summary>
	/// feedback_maintenance.png
	/// </summary>
	public static string Maintenance => "feedback_maintenance.png";

	/// <summary>
	/// source_bd.png
	/// </summary>
	public static string BluRaySource => "source_bd.png";

	/// <summary>
	/// source_dtv.png
	/// </summary>
	public static string Dtv => "source_dtv.png";

	/// <summary>
	/// source_dvd.png
	/// </summary>
	public static string DvdSource => "source_dvd.png";

	/// <summary>
	/// source_hdtv.png
	/// </summary>
	public static string HdtvSource => "source_hdtv.png";

	/// <summary>
	/// source_multiple_files.png
	/// </summary>
	public static string MultiSource => "source_multiple_files.png";

	/// <summary>
	/// source_tv.png
	/// </summary>
	public static string TvSource => "source_tv.png";

	/// <summary>
	/// source_unknown.png
	/// </summary>
	public static string UnknownSource => "source_unknown.png";

	/// <summary>
	/// source_web.png
	/// </summary>
	public static string WebSource => "source_web.png";

	/// <summary>
	/// source_no_files.png
	/// </summary>
	public static string NoFileSource => "source_no_files.png";

	/// <summary>
	/// media_connect.png
	/// </summary>
	public static string Connect => "media_connect.png";

	/// <summary>
	/// media_disconnect.png
	/// </summary>
	public static string Disconnect => "media_disconnect.png";

	/// <summary>
	/// media_pause.png
	/// </summary>
	public static string Pause => "media_pause.png";

	/// <summary>
	/// media_play.png
	/// </summary>
	public static string Play => "media_play.png";

	/// <summary>
	/// media_stop.png
	/// </summary>
	public static string Stop => "media_stop.png";

	/// <summary>
	/// Anime.png
	/// </summary>
	public static string Anime => "Anime.png";

	/// <summary>
	/// Character.png
	/// </summary>
	public static string Character => "Character.png";

	/// <summary>
	/// Episode.png
	/// </summary>
	public static string Episode => "Episode.png";

	/// <summary>
	/// Mapping.png
	/// </summary>
	public static string Mapping => "Mapping.png";

	/// <summary>
	/// Seiyuu.png
	/// </summary>
	public static string Seiyuu => "Seiyuu.png";

	/// <summary>
	/// Title.png
	/// </summary>
	public static string Title => "Title.png";

	/// <summary>
	/// User.png
	/// </summary>
	public static string User => "User.png";

	/// <summary>
	/// Download.svg
	/// </summary>
	public static string Download => "Download.svg";

	/// <summary>
	/// Upload.svg
	/// </summary>
	public static string Upload => "Upload.svg";

	/// <summary>
	/// files_hdd.png
	/// </summary>
	public static string HardDiskDrive => "files_hdd.png";

	/// <summary>
	/// files_nvme.png
	/// </summary>
	public static string NvmeSsd => "files_nvme.png";

	/// <summary>
	/// files_other.png
	/// </summary>
	public static string OtherDrive => "files_other.png";

	/// <summary>
	/// files_ssd.png
	/// </summary>
	public static string SolidStateDrive => "files_ssd.png";

	/// <summary>
	/// files_unknown.png
	/// </summary>
	public static string UnknownDrive => "files_unknown.png";

	/// <summary>
	/// files_storage_space.png
	/// </summary>
	public static string WindowsStorageSpace => "files_storage_space.png";

	/// <summary>
	/// LastOrderIcon_smaller.png
	/// </summary>
	public static string MimetoNg => "LastOrderIcon_smaller.png";

	/// <summary>
	/// CleanCharlotte.png
	/// </summary>
	public static string NorveRix => "CleanCharlotte.png";

	/// <summary>
	/// local-mapping.png
	/// </summary>
	public static string LocalMapping => "local-mapping.png";

	/// <summary>
	/// remote-mapping.png
	/// </summary>
	public static string RemoteMapping => "remote-mapping.png";

	/// <summary>
	/// synchronized-mapping.png
	/// </summary>
	public static string SynchronizedMapping => "synchronized-mapping.png";

	/// <summary>
	/// unknown-mapping.png
	/// </summary>
	public static string Unknown => "unknown-mapping.png";

	/// <summary>
	/// High.png
	/// </summary>
	public static string PriorityHigh => "High.png";

	/// <summary>
	/// Instant.png
	/// </summary>
	public static string PriorityInstant => "Instant.png";

	/// <summary>
	/// Low.png
	/// </summary>
	public static string PriorityLow => "Low.png";

	/// <summary>
	/// Medium.png
	/// </summary>
	public static string PriorityMedium => "Medium.png";

	/// <summary>
	/// Cached.png
	/// </summary>
	public static string Cached => "Cached.png";

	/// <summary>
	/// Deleted.svg
	/// </summary>
	public static string Deleted => "Deleted.svg";

	/// <summary>
	/// Fresh.png
	/// </summary>
	public static string Fresh => "Fresh.png";

	/// <summary>
	///   NoData.svg
	/// </summary>
	public static string NoData => "NoData.svg";

	/// <summary>
	/// Error.png
	/// </summary>
	public static string RetrievalError => "Error.png";

	/// <summary>
	/// AniDB.png
	/// </summary>
	public static string Anidb => "AniDB.png";

	/// <summary>
	/// anilist.png
	/// </summary>
	public static string AniList => "anilist.png";

	/// <summary>
	/// mal.png
	/// </summary>
	public static string Mal => "mal.png";

	/// <summary>
	/// MisakaNetwork.png
	/// </summary>
	public static string MisakaNetwork => "MisakaNetwork.png";

	/// <summary>
	/// Error.svg
	/// </summary>
	public static string Error => "Error.svg";

	/// <summary>
	/// Processing.png
	/// </summary>
	public static string InFlight => "Processing.png";

	/// <summary>
	/// Success.svg
	/// </summary>
	public static string Success => "Success.svg";

	/// <summary>
	///  Waiting.png
	/// </summary>
	public static string Waiting => "Waiting.png";
}
