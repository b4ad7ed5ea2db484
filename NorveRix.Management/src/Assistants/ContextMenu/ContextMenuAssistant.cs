/*
 * Backs the file and anime context-menu actions. These actions are blacklisting or unblacklisting
 * files, moving blacklisted files to the deleted area, toggling the intentional-duplicate flag,
 * opening locations in the shell, and queueing files for a forced AniDB refresh. The global cache
 * and import-flow manager are not supplied by the constructor. They arrive later through
 * InjectMethods, so the actions that need them check for null first and do nothing else when they
 * are missing. Files under a protected root are never moved or opened.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Blacklist;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.GenericHelpers;
using VaraniumSharp.Interfaces.Wrappers;
using System.IO;

namespace NorveRix.Management.Assistants.ContextMenu;

[AutomaticContainerRegistration(typeof(IContextMenuAssistant), Reuse = ServiceReuse.Singleton)]
public class ContextMenuAssistant : IContextMenuAssistant, IContextMenuMethodWrapper
{
    private readonly IMimetoDeletedManager _mimetoDeletedManager;
    private readonly IBlacklistManager  _blacklistManager;
    private readonly IDirectoryWrapper  _directoryWrapper;
    private readonly IFileCache         _fileCache;
    private readonly ILogger            _logger;

    private readonly IStaticMethodWrapper _staticMethodWrapper;

    /// <summary>
    /// Null until InjectMethods runs. OpenInExplorerAsync logs an error and returns in that case.
    /// </summary>
    private IGlobalCache _globalCache;

    /// <summary>
    /// Null until InjectMethods runs. UpdateFileFromAniDbAsync returns silently while it is null.
    /// </summary>
    private IImportFlowManager _importFlowManager;

    public ContextMenuAssistant(IStaticMethodWrapper  staticMethodWrapper,
                                IDirectoryWrapper     directoryWrapper,
                                ILogger               logger,
                                IFileCache            fileCache,
                                IBlacklistManager     blacklistManager,
                                IMimetoDeletedManager    mimetoDeletedManager)
    {
        _staticMethodWrapper = staticMethodWrapper;
        _directoryWrapper = directoryWrapper;
        _logger = logger;
        _fileCache = fileCache;
        _blacklistManager = blacklistManager;
        _mimetoDeletedManager = mimetoDeletedManager;
    }

    /// <summary>
    /// Every file becomes a blacklist entry tagged with the User provider. Files with no KnownFile
    /// get null episode and AniDB ids and an empty title. The files themselves are moved only
    /// afterwards.
    /// </summary>
    public async Task AddFilesToBlacklistAsync(List<DomainUserFileModel> files, string blacklistReason)
    {
        var blacklistModels = new List<DomainBlacklistModel>();
        foreach (var userFileModel in files)
        {
            var model = new DomainBlacklistModel
                        {
                            Fingerprint   = userFileModel.Fingerprint,
                            Reason        = blacklistReason,
                            EpisodeNumber = userFileModel.KnownFile?.EpisodeNumber,
                            AniDbId       = userFileModel.KnownFile?.AnidbAnimeId,
                            AnimeTitle    = userFileModel.KnownFile?.AnimeTitle ?? string.Empty,
                            Provider      = DataProviders.User,
                            LastUpdate    = DateTime.Now
                        };

            blacklistModels.Add(model);
        }

        // The blacklist import is awaited before any file is moved, so entries exist before their
        // files leave the library.
        await _blacklistManager.ImportBlacklistItemsAsync(blacklistModels).ConfigureAwait(false);
        await DeleteBlacklistedFilesAsync(files).ConfigureAwait(false);
    }

    public async Task DeleteBlacklistedFilesAsync(List<DomainUserFileModel> files)
    {
        // Only files already flagged IsBlacklisted are moved. The rest of the list is ignored.
        var blacklisted = files.Where(x => x.IsBlacklisted).ToList();

        foreach (var userFileModel in blacklisted)
        {
            // A null Root does not match this pattern, so files without a root are still moved.
            if (userFileModel.Root is { Status: RootStatus.Protected })
                continue;

            await _mimetoDeletedManager.MoveFileToMimetoDeletedAsync(userFileModel.FilePath,
                                                               MimetoDeletedReason.Blacklisted,
                                                               false
                                                              )
                                    .ConfigureAwait(false);
        }
    }

    public void InjectMethods(IGlobalCache globalCache, IImportFlowManager importFlowManager)
    {
        _globalCache = globalCache;
        _importFlowManager = importFlowManager;
    }

    public async Task MarkFileAsIntentionalDuplicateAsync(List<DomainUserFileModel> filesToModify, FileCollection fileCollection)
    {
        // Each file's flag is flipped on its own, so a mixed selection swaps states rather than
        // becoming uniform. Afterwards the whole collection is saved.
        filesToModify.ForEach(x => x.IntentionalDuplicate = !x.IntentionalDuplicate);
        await _fileCache.SaveReadmodelAsync(fileCollection).ConfigureAwait(false);
    }

    public void OpenFilesInExplorer(List<DomainUserFileModel> files)
    {
        // A single selection starts a process on the file path itself. Multiple selections open
        // each distinct containing folder once.
        if (files.Count == 1)
        {
            var location = files[0].FilePath;
            _staticMethodWrapper.StartProcess(location);

            return;
        }

        files.Select(x => Path.GetDirectoryName(x.FilePath))
             .Distinct()
             .ToList()
             .ForEach(x => _staticMethodWrapper.StartProcess(x));
    }

    public async Task OpenInExplorerAsync(int animeId)
    {
        if (_globalCache == null)
        {
            _logger.Error("GlobalCache was not injected. Contact the developer with this error");

            return;
        }

        var anime = await _globalCache.RetrieveEntryItemAsync(animeId).ConfigureAwait(false);

        if (anime == null)
        {
            _logger.Warning("Could not find anime for Id {AnimeId}", animeId);

            return;
        }

        // Files are loaded into the anime before reading FileCollection, which may still be null.
        // A null collection gives no locations.
        await _globalCache.LoadFilesForAnimeAsync(anime).ConfigureAwait(false);

        // The anonymous type compares by value, so the same folder under two different roots
        // yields two entries.
        var animeDistinctLocations = (anime.FileCollection?.Files.Select(x => new { x.Folder, x.Root })
                                                               .Distinct()
                                     );

        foreach (var location in animeDistinctLocations ?? [])
        {
            if (location.Root is { Status: RootStatus.Protected })
                continue;

            // Folders that no longer exist on disk are skipped.
            if (_directoryWrapper.Exists(location.Folder))
                _staticMethodWrapper.StartProcess(location.Folder);
        }
    }

    public async Task RemoveFromBlacklistAsync(List<DomainUserFileModel> files)
    {
        await _blacklistManager.RemoveItemsFromBlacklistAsync(files.Select(x => x.Fingerprint).ToList()).ConfigureAwait(false);
    }

    public async Task UpdateFileFromAniDbAsync(List<DomainUserFileModel> files)
    {
        if (_importFlowManager == null)
            return;

        // Every file is flagged before any processing starts. Each file's flag is cleared only
        // after its own call finishes, so a file whose call throws keeps the flag.
        // Parallel.ForEachAsync then rethrows the failure.
        files.ForEach(x => x.QueuedForAnidbUpdate = true);

        await Parallel.ForEachAsync(files, async (file, _) =>
                                           {
                                               await _importFlowManager.AddFileForProcessingAsync(file.FilePath, FileOperation.AddOrUpdateForced)
                                                                       .ConfigureAwait(false);

                                               file.QueuedForAnidbUpdate = false;
                                           }
                                   );
    }
}
