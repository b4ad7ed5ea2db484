/*
 * Watches a root folder tree with a FileSystemWatcher and turns its raw events into FileCreated,
 * FileDeleted and FileRenamed events for video files whose paths IFileAssistant accepts. Init must
 * run first and builds the watcher with events off; SetWatcherState then turns raising on or off.
 * A new file is not announced at once: it is added to _createdFiles, the shared list guarded by
 * _creationLock, and polled until it can be opened exclusively. Folders that appear or are renamed
 * are walked recursively so that their files are handled too.
 */
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Settings;
using Polly;
using Serilog;
using System.Text.RegularExpressions;
using System.Timers;
using VaraniumSharp.Attributes;
using VaraniumSharp.Interfaces.Wrappers;
using Lock = System.Threading.Lock;
using Timer = System.Timers.Timer;

namespace NorveRix.Management.Assistants.Roots;

[AutomaticContainerRegistration(typeof(IRootMonitoringAssistant))]
public sealed class RootMonitoringAssistant : IRootMonitoringAssistant
{
    /// <summary>
    /// Holds the paths queued for completion polling or already reported. Entries leave only on
    /// delete or rename, so a repeated Created event for a known path is ignored.
    /// </summary>
    private readonly List<string> _createdFiles = [];
    private readonly Lock _creationLock = new();
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFileAssistant _fileAssistant;
    private readonly IFileCache _fileCache;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;

    private string _rootPath;
    private FileSystemWatcher? _watcher;

    public RootMonitoringAssistant(ILogger logger, IFileWrapper fileWrapper, IFileAssistant fileAssistant,
        IFileCache fileCache, IDirectoryWrapper directoryWrapper)
    {
        _fileWrapper = fileWrapper;
        _fileAssistant = fileAssistant;
        _fileCache = fileCache;
        _directoryWrapper = directoryWrapper;
        _logger = logger.ForContext<RootMonitoringAssistant>();
        _rootPath = string.Empty;
    }

    public event EventHandler<string>? FileCreated;
    public event EventHandler<string>? FileDeleted;
    public event EventHandler<string>? FileRenamed;

    public bool IsInitialized { get; private set; }
    public bool WatcherEnabled { get; private set; }

    public ValueTask DisposeAsync()
    {
        _watcher?.Dispose();

        return ValueTask.CompletedTask;
    }

    public void Init(string rootPath)
    {
        if (IsInitialized)
        {
            _logger.Debug("Watcher is already initialized - Cannot initialize it again");

            return;
        }

        _rootPath = rootPath;

        // A missing root returns before IsInitialized is set, so the watcher stays null and Init
        // can be called again later.
        if (!_directoryWrapper.Exists(_rootPath))
        {
            _logger.Warning("Root {RootPath} does not exists - Monitor cannot be created", _rootPath);

            return;
        }

        // A new FileSystemWatcher raises no events until EnableRaisingEvents is set, and only
        // SetWatcherState sets it. The 64 KiB buffer holds more pending notifications than the
        // default.
        _watcher = new FileSystemWatcher(rootPath)
        {
            IncludeSubdirectories = true, InternalBufferSize = 65536
        };

        _watcher.Created += TheWatcherOnCreated;
        _watcher.Deleted += TheWatcherOnDeleted;
        _watcher.Renamed += TheWatcherOnRenamed;

        IsInitialized = true;
    }

    public bool IsFileClosed(string filename)
    {
        try
        {
            // FileShare.None fails while any other handle is open, so success means no writer
            // still holds the file.
            using var _ = _fileWrapper.OpenFile(filename, FileMode.Open, FileAccess.Read, FileShare.None);

            return true;
        }
        catch (IOException)
        {
            // FileNotFoundException also derives from IOException, so a missing file reports false
            // here as well; MonitorForCompletion tells the two cases apart with File.Exists.
            return false;
        }
        catch (Exception e)
        {
            _logger.Warning(e, "An error occurred while trying to open file {Filename}", filename);

            return false;
        }
    }

    public void SetWatcherState(bool enabled)
    {
        // Before a successful Init there is no watcher, so the state stays disabled and the call
        // only logs.
        if (_watcher is null)
        {
            WatcherEnabled = false;
            
            _logger.Warning("An attempt was made to set the Watcher's state before it was initialized. Ensure the Watcher is initialized before calling this method");
            
            return;
        }
        
        _logger.Information("Setting Watcher state for {Root} to {State}", _rootPath, enabled ? "Enabled" : "Disabled");
        
        _watcher.EnableRaisingEvents = enabled;
        WatcherEnabled = enabled;
    }

    private void EnumerateAllDirectories(string directory, List<string> files)
    {
        // Don't include folders in Root starting with '_' in file monitoring...
        var pathSegments = directory.Split(Path.DirectorySeparatorChar);
        // Segments of the whole path are checked, so a folder starting with '_' anywhere above,
        // including in the root path itself, also excludes the directory; for example,
        // /media/_old/show is skipped.
        if (pathSegments.Any(x => x.StartsWith('_'))) return;

        // Subdirectories are collected before this directory's own files, and their enumeration is
        // not wrapped in the retry policy.
        foreach (var d in Directory.EnumerateDirectories(directory)) EnumerateAllDirectories(d, files);

        files.AddRange(EnumerateDirectoryFilesWithRetry(directory));
    }

    private IEnumerable<string> EnumerateDirectoryFilesWithRetry(string folderPath)
    {
        // Retries up to five times on IOException, sleeping on the calling thread for 2, 4, 8, 16
        // and then 32 seconds (2 to the power of the attempt number). A folder that stays locked
        // can therefore hold up a watcher callback for about 62 seconds before the last exception
        // is rethrown to HandleFolderDrop's catch.
        var enumerateFilesPolicy =
            Policy
                .Handle<IOException>()
                .WaitAndRetry(
                    5,
                    retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                    (exception, span) =>
                    {
                        _logger.Warning(exception, "Failed to access file after {Timeout} seconds",
                            span.TotalSeconds);
                    }
                );

        var policyResult = enumerateFilesPolicy
            .ExecuteAndCapture(() => Directory.EnumerateFiles(folderPath));

        if (policyResult.Outcome == OutcomeType.Successful)
            return policyResult.Result;
            
        throw policyResult.FinalException;
    }

    private async Task HandleFileDeleteAsync(string folderPath)
    {
        // The cache is asked for the files under the deleted path, so deleting a folder raises
        // FileDeleted for each file the cache held there.
        var files = await _fileCache.GetFilesInAFolderAsync(folderPath).ConfigureAwait(false);
        
        foreach (var file in files)
        {
            using (_creationLock.EnterScope())
            {
                _createdFiles.Remove(file);
                FileDeleted?.Invoke(this, file);
            }
        }
    }

    private void HandleFolderDrop(string folderPath, FileSystemAction action, string oldPath = "")
    {
        try
        {
            var attr = File.GetAttributes(folderPath);

            // Folder is with Files (don't need to cover files enumeration because, if it is one, watcher will already did that...

            if ((attr & FileAttributes.Directory) != FileAttributes.Directory) return;
            
            var tmpFiles = new List<string>();
            EnumerateAllDirectories(folderPath, tmpFiles);

            foreach (var file in tmpFiles.Where(file => IsVideoFile(file) && _fileAssistant.IsFilePathValid(file, _rootPath)))
            {
                using (_creationLock.EnterScope())
                {
                    // Files found in a newly created folder are checked against _createdFiles,
                    // and the watcher's own Created event for the same file returns early through
                    // its Contains check.
                    if (action == FileSystemAction.Create)
                    {
                        if (_createdFiles.Contains(file)) continue;

                        _createdFiles.Add(file);

                        MonitorForCompletion(file);
                    }

                    if (action != FileSystemAction.Rename) continue;

                    var fileName = Path.GetFileName(file);

                    if (string.IsNullOrEmpty(fileName)) continue;

                    // The old path is rebuilt from oldPath and the bare file name: renaming folder
                    // /r/A to /r/B maps /r/B/ep1.mkv back to /r/A/ep1.mkv before the list entry is
                    // swapped.
                    var oldFilePath = Path.Combine(oldPath, fileName);

                    _createdFiles.Remove(oldFilePath);

                    _createdFiles.Add(file);

                    FileRenamed?.Invoke(this, file);
                }
            }
        }
        catch (Exception e)
        {
            _logger.Warning(e, "Error occurred while trying to handle folder drop");
        }
    }

    private static bool IsVideoFile(string filePath)
    {
        return Regex.IsMatch(filePath, StaticStrings.AcceptedExtensionStringRegex, RegexOptions.IgnoreCase,
            TimeSpan.FromSeconds(30));
    }

    /// <summary>
    /// Polls once a second until the file can be opened exclusively, then raises FileCreated
    /// exactly once; a file gone by then ends the polling without the event.
    /// </summary>
    private void MonitorForCompletion(string file)
    {
        // Each monitored file gets its own timer, lock and fired flag, because System.Timers.Timer
        // can raise Elapsed on pool threads that overlap. Checking the flag inside the lock keeps
        // a second tick from raising FileCreated again.
        var completionTimer = new Timer(1000);
        var fired = false;

        var myLock = new Lock();

        completionTimer.Elapsed += delegate
        {
            // A file still being written waits for the next tick; one gone by then ends the polling
            // without the event.
            var closed = IsFileClosed(file);
            if (!closed && File.Exists(file)) return;

            using (myLock.EnterScope())
            {
                if (fired) return;

                fired = true;

                completionTimer.Stop();
                completionTimer = null;

                if (closed) FileCreated?.Invoke(this, file);
            }
        };

        completionTimer.Start();
    }

    private void TheWatcherOnCreated(object sender, FileSystemEventArgs fileSystemEventArgs)
    {
        // Runs first so that a created folder is walked; for a plain file, HandleFolderDrop
        // returns at the attribute check and the steps below handle it.
        HandleFolderDrop(fileSystemEventArgs.FullPath, FileSystemAction.Create);

        try
        {
            if (!IsVideoFile(fileSystemEventArgs.FullPath) ||
                !_fileAssistant.IsFilePathValid(fileSystemEventArgs.FullPath, _rootPath)) return;

            using (_creationLock.EnterScope())
            {
                if (_createdFiles.Contains(fileSystemEventArgs.FullPath)) return;

                _createdFiles.Add(fileSystemEventArgs.FullPath);

                MonitorForCompletion(fileSystemEventArgs.FullPath);
            }
        }
        catch (FileNotFoundException e)
        {
            _logger.Warning(e, "Error occurred while trying to handle new files - The file could not be found");
        }
    }

    private async void TheWatcherOnDeleted(object sender, FileSystemEventArgs fileSystemEventArgs)
    {
        await HandleFileDeleteAsync(fileSystemEventArgs.FullPath).ConfigureAwait(false);

        // The deleted path itself is announced whether or not it was still being polled, so a file
        // removed before its FileCreated still raises FileDeleted.
        if (!IsVideoFile(fileSystemEventArgs.FullPath) ||
            !_fileAssistant.IsFilePathValid(fileSystemEventArgs.FullPath, _rootPath)) return;

        using (_creationLock.EnterScope())
        {
            if (_createdFiles.Contains(fileSystemEventArgs.FullPath)) 
                _createdFiles.Remove(fileSystemEventArgs.FullPath);

            FileDeleted?.Invoke(this, fileSystemEventArgs.FullPath);
        }
    }

    private void TheWatcherOnRenamed(object sender, RenamedEventArgs renamedEventArgs)
    {
        HandleFolderDrop(renamedEventArgs.FullPath, FileSystemAction.Rename, renamedEventArgs.OldFullPath);

        if (!IsVideoFile(renamedEventArgs.FullPath) ||
            !_fileAssistant.IsFilePathValid(renamedEventArgs.FullPath, _rootPath)) return;

        using (_creationLock.EnterScope())
        {
            // Only a path already tracked is swapped, but FileRenamed fires with the new path
            // either way. For example, ep.tmp renamed to ep.mkv was never tracked, so only
            // FileRenamed is raised and no FileCreated follows.
            if (_createdFiles.Contains(renamedEventArgs.OldFullPath))
            {
                _createdFiles.Remove(renamedEventArgs.OldFullPath);
                _createdFiles.Add(renamedEventArgs.FullPath);
            }

            FileRenamed?.Invoke(this, renamedEventArgs.FullPath);
        }
    }
}
