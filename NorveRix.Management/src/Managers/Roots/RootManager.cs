using System.Collections.ObjectModel;
using System.Collections.Specialized;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Caches;
using NorveRix.Management.Interfaces.Factories;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Interfaces;
using NorveRix.Models.Roots;
using NorveRix.Repository.Interfaces;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Wrappers;
using DriveType = NorveRix.Models.Enumerations.DriveType;

namespace NorveRix.Management.Managers.Roots;

/// <summary>
/// Holds the storage roots and the drives they are on. Each root gets a monitor from the root
/// monitoring factory whose file events go to the import flow, and each online root is scanned
/// once it is loaded or added. The root lookups are handed to the import flow, the file cache and
/// the MimetoDeleted manager when the manager is built.
/// </summary>
[AutomaticContainerRegistration(typeof(IRootManager), ServiceReuse.Singleton)]
public sealed class RootManager : IRootManager
{
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly IDriveDetailsAssistant _driveDetailsAssistant;
    private readonly SemaphoreSlim _addSemaphore = new(1);
    private readonly IImportFlowManager _importFlowManager;
    private readonly ILogger _logger;
    private readonly Dictionary<int, IRootMonitoringAssistant> _monitors = [];
    private readonly IRepositoryManager _repositoryManager;
    private readonly IResourceTokenManager _resourceTokenManager;
    private readonly IRootMonitoringAssistantFactory _rootMonitoringAssistantFactory;
    private readonly object _rootLock = new();
    private bool _isInitialized;

    public RootManager(ILogger logger, IRepositoryManager repositoryManager,
        IRootMonitoringAssistantFactory rootMonitoringAssistantFactory, IDriveDetailsAssistant driveDetailsAssistant,
        IDriveMonitoringAssistant driveMonitoringAssistant, IResourceTokenManager resourceTokenManager,
        IImportFlowManager importFlowManager, IFileCache fileCache, IMimetoDeletedManager mimetoDeletedManager,
        IDirectoryWrapper directoryWrapper, DispatcherQueueHelper dispatcherQueueHelper)
    {
        _logger = logger.ForContext<RootManager>();
        _repositoryManager = repositoryManager;
        _rootMonitoringAssistantFactory = rootMonitoringAssistantFactory;
        _driveDetailsAssistant = driveDetailsAssistant;
        _resourceTokenManager = resourceTokenManager;
        _importFlowManager = importFlowManager;
        _directoryWrapper = directoryWrapper;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        Roots = [];
        Drives = [];
        Roots.CollectionChanged += RootsOnCollectionChanged;

        importFlowManager.InjectMethods(GetRootForPath);
        fileCache.InjectMethods(GetRootById);
        mimetoDeletedManager.InjectMethods(GetRootForPath);
        driveMonitoringAssistant.DriveUpdatedEvent += DriveMonitoringAssistantOnDriveUpdatedEvent;
    }

    public ObservableCollection<DomainStorageRoot> Roots { get; }

    public ObservableCollection<DomainDrive> Drives { get; }

    /// <summary>
    /// Loads the drives and the roots that are not deleted, gives each drive its tokens, then
    /// starts monitoring every root and queues a scan of each online one. Later calls do nothing.
    /// </summary>
    public async Task InitializeAsync()
    {
        await _addSemaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            if (_isInitialized)
            {
                return;
            }

            var rootRepository = _repositoryManager.RetrieveRootRepository();
            var drives = await rootRepository.GetAllDomainDrivesAsync().ConfigureAwait(false);
            var roots = (await rootRepository.GetAllRootsAsync().ConfigureAwait(false))
                .Where(x => x.IsDeleted is null)
                .OrderBy(x => x.RootOrder)
                .ToList();

            foreach (var drive in drives)
            {
                AddDrive(drive);
            }

            foreach (var root in roots)
            {
                root.Drive ??= drives.Find(x => x.Id == root.DriveId);
                ChangeRoots(() => Roots.Add(root));
            }

            _isInitialized = true;
            _logger.Information("Loaded {RootCount} roots on {DriveCount} drives", roots.Count, drives.Count);
        }
        finally
        {
            _addSemaphore.Release();
        }

        foreach (var root in Roots.ToList())
        {
            await StartRootMonitoringAsync(root).ConfigureAwait(false);
        }
    }

    public async Task<DomainStorageRoot> GetOrAddDomainStorageRootAsync(string rootDirectory, int insertIndex,
        DomainDrive drive)
    {
        DomainStorageRoot root;
        await _addSemaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            var existingRoot = ReadRoots(x => x.FirstOrDefault(z =>
                TrimDirectory(z.Directory).Equals(TrimDirectory(rootDirectory), StringComparison.OrdinalIgnoreCase)));
            if (existingRoot is not null)
            {
                return existingRoot;
            }

            root = new DomainStorageRoot
            {
                Directory = rootDirectory,
                Drive = drive,
                DriveId = drive.Id
            };

            // The new root takes the index and the roots after it move down; every root's order is
            // its place in the list.
            List<DomainStorageRoot> reorderedRoots = [];
            ChangeRoots(() =>
            {
                Roots.Insert(Math.Clamp(insertIndex, 0, Roots.Count), root);
                for (var i = 0; i < Roots.Count; i++)
                {
                    if (Roots[i].RootOrder == i && Roots[i] != root)
                    {
                        continue;
                    }

                    Roots[i].RootOrder = i;
                    if (Roots[i] != root)
                    {
                        reorderedRoots.Add(Roots[i]);
                    }
                }
            });

            var rootRepository = _repositoryManager.RetrieveRootRepository();
            if (!await rootRepository.AddOrUpdateAsync(root).ConfigureAwait(false))
            {
                _logger.Error("Root {RootPath} could not be saved", rootDirectory);
            }

            if (reorderedRoots.Count > 0)
            {
                await rootRepository.BatchUpdateRootsAsync(reorderedRoots).ConfigureAwait(false);
            }

            _logger.Information("Added Root {RootPath} on drive {DriveLetter}", rootDirectory, drive.DriveLetter);
        }
        finally
        {
            _addSemaphore.Release();
        }

        await StartRootMonitoringAsync(root).ConfigureAwait(false);
        return root;
    }

    public async Task<DomainDrive> GetOrAddDomainDriveAsync(char driveLetter)
    {
        await _addSemaphore.WaitAsync().ConfigureAwait(false);
        try
        {
            DomainDrive? existingDrive;
            lock (_rootLock)
            {
                existingDrive = Drives.FirstOrDefault(x =>
                    char.ToUpperInvariant(x.DriveLetter) == char.ToUpperInvariant(driveLetter));
            }

            if (existingDrive is not null)
            {
                return existingDrive;
            }

            var (busType, driveType) = GetDriveDetails(driveLetter);
            var drive = new DomainDrive
            {
                DriveLetter = driveLetter,
                BusType = busType,
                DriveType = driveType,
                DriveTokens = 1,
                IsHighPerformance = driveType is DriveType.SolidState or DriveType.Nvme or DriveType.RemappableMemory
            };

            await _repositoryManager.RetrieveRootRepository().AddOrUpdateDriveAsync(drive).ConfigureAwait(false);
            AddDrive(drive);
            return drive;
        }
        finally
        {
            _addSemaphore.Release();
        }
    }

    public DomainStorageRoot? GetRootById(int rootId)
    {
        return ReadRoots(x => x.FirstOrDefault(z => z.Id == rootId));
    }

    /// <summary>
    /// The deepest root that holds the path wins, so a root inside another root keeps its own
    /// files. A root matches its own folder as well.
    /// </summary>
    public DomainStorageRoot? GetRootForPath(string filePath)
    {
        var path = TrimDirectory(filePath);
        return ReadRoots(x => x.Where(z => IsPathOnRoot(path, TrimDirectory(z.Directory)))
            .MaxBy(z => TrimDirectory(z.Directory).Length));
    }

    private static bool IsPathOnRoot(string path, string rootDirectory)
    {
        return rootDirectory.Length > 0 &&
               path.StartsWith(rootDirectory, StringComparison.OrdinalIgnoreCase) &&
               (path.Length == rootDirectory.Length ||
                path[rootDirectory.Length] == Path.DirectorySeparatorChar ||
                path[rootDirectory.Length] == Path.AltDirectorySeparatorChar ||
                rootDirectory[^1] == Path.DirectorySeparatorChar);
    }

    /// <summary>
    /// A file system root such as "D:\" or "/" keeps its separator; any other folder loses its
    /// trailing one.
    /// </summary>
    private static string TrimDirectory(string directory)
    {
        var trimmed = directory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        return trimmed.Length == 0 || trimmed.EndsWith(Path.VolumeSeparatorChar)
            ? directory
            : trimmed;
    }

    private void AddDrive(DomainDrive drive)
    {
        ChangeRoots(() => Drives.Add(drive));
        _resourceTokenManager.GenerateTokensForDrive(drive.DriveLetter, drive.DriveTokens);
    }

    /// <summary>
    /// Roots and Drives change on the UI thread, and under the lock there, so readers on other
    /// threads never see them halfway through a change.
    /// </summary>
    private void ChangeRoots(Action change)
    {
        _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
        {
            lock (_rootLock)
            {
                change();
            }
        });
    }

    /// <summary>
    /// The roots listed take their requests here: a changed root is saved, a removed one is marked deleted,
    /// saved, dropped from the list and no longer watched.
    /// </summary>
    private void RootsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var root in e.OldItems?.OfType<DomainStorageRoot>() ?? [])
        {
            root.SaveRequested -= RootOnSaveRequested;
            root.DeleteRequested -= RootOnDeleteRequested;
        }

        foreach (var root in e.NewItems?.OfType<DomainStorageRoot>() ?? [])
        {
            root.SaveRequested += RootOnSaveRequested;
            root.DeleteRequested += RootOnDeleteRequested;
        }
    }

    private async void RootOnDeleteRequested(object? sender, EventArgs e)
    {
        var root = (DomainStorageRoot)sender!;
        try
        {
            root.IsDeleted = DateTime.Now;
            ChangeRoots(() => Roots.Remove(root));
            IRootMonitoringAssistant? monitor;
            lock (_rootLock)
            {
                _monitors.Remove(root.Id, out monitor);
            }

            if (monitor is not null)
            {
                await monitor.DisposeAsync().ConfigureAwait(false);
            }

            await _repositoryManager.RetrieveRootRepository().AddOrUpdateAsync(root).ConfigureAwait(false);
            _logger.Information("Removed Root {RootPath}", root.Directory);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Root {RootPath} could not be removed", root.Directory);
        }
    }

    private async void RootOnSaveRequested(object? sender, EventArgs e)
    {
        var root = (DomainStorageRoot)sender!;
        try
        {
            if (!await _repositoryManager.RetrieveRootRepository().AddOrUpdateAsync(root).ConfigureAwait(false))
            {
                _logger.Error("Root {RootPath} could not be saved", root.Directory);
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Root {RootPath} could not be saved", root.Directory);
        }
    }

    /// <summary>
    /// A drive attached or removed changes the status of its roots; a root that comes online is
    /// watched again and scanned.
    /// </summary>
    private async void DriveMonitoringAssistantOnDriveUpdatedEvent(object? sender, UpdatedDrive e)
    {
        try
        {
            var roots = ReadRoots(x => x.Where(z =>
                z.Drive is not null &&
                char.ToUpperInvariant(z.Drive.DriveLetter) == char.ToUpperInvariant(e.DriveLetter)).ToList());
            foreach (var root in roots)
            {
                _logger.Information("Drive {DriveLetter} was {DriveState} - Updating Root {RootPath}", e.DriveLetter,
                    e.IsAttached ? "attached" : "removed", root.Directory);
                await StartRootMonitoringAsync(root).ConfigureAwait(false);
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "An error occurred while updating the roots of drive {DriveLetter}", e.DriveLetter);
        }
    }

    /// <summary>
    /// Drive details come from WMI, which only Windows has; when they can't be read the drive is
    /// stored with an unknown bus and type.
    /// </summary>
    private (DriveBus, DriveType) GetDriveDetails(char driveLetter)
    {
        try
        {
            return _driveDetailsAssistant.GetDriveType(driveLetter);
        }
        catch (Exception e)
        {
            _logger.Warning(e, "Could not retrieve drive details for {DriveLetter}", driveLetter);
            return (DriveBus.Unknown, DriveType.Unknown);
        }
    }

    private bool IsRootOnline(DomainStorageRoot root)
    {
        return (root.Drive is null || _driveDetailsAssistant.IsDriveReady(root.Drive.DriveLetter)) &&
               _directoryWrapper.Exists(root.Directory);
    }

    private T ReadRoots<T>(Func<ObservableCollection<DomainStorageRoot>, T> query)
    {
        lock (_rootLock)
        {
            return query(Roots);
        }
    }

    /// <summary>
    /// Sets the root's status from its drive and folder and makes its watcher follow it. The monitor
    /// is made once per root; a root that was offline when its monitor was made is initialized when
    /// it comes online. A root that is online and was not before is queued for a scan.
    /// </summary>
    private async Task StartRootMonitoringAsync(DomainStorageRoot root)
    {
        var wasOnline = root.Status == RootStatus.Online;
        var isOnline = IsRootOnline(root);
        root.Status = isOnline ? RootStatus.Online : RootStatus.Offline;

        IRootMonitoringAssistant? monitor;
        lock (_rootLock)
        {
            _monitors.TryGetValue(root.Id, out monitor);
        }

        if (monitor is null)
        {
            monitor = _rootMonitoringAssistantFactory.GetRootMonitoringAssistant(root.Directory, isOnline);
            monitor.FileCreated += async (_, file) =>
                await _importFlowManager.AddFileForProcessingAsync(file, FileOperation.Import).ConfigureAwait(false);
            monitor.FileDeleted += async (_, file) =>
                await _importFlowManager.AddFileForProcessingAsync(file, FileOperation.Delete).ConfigureAwait(false);
            monitor.FileRenamed += async (_, file) =>
                await _importFlowManager.AddFileForProcessingAsync(file, FileOperation.Update).ConfigureAwait(false);
            lock (_rootLock)
            {
                _monitors[root.Id] = monitor;
            }
        }
        else
        {
            if (isOnline && !monitor.IsInitialized)
            {
                monitor.Init(root.Directory);
            }

            if (monitor.IsInitialized)
            {
                monitor.SetWatcherState(isOnline);
            }
        }

        _logger.Information("Root {RootPath} is {RootStatus}", root.Directory, root.Status);

        if (isOnline && !wasOnline)
        {
            await _importFlowManager.AddFileForProcessingAsync(root.Directory, FileOperation.RootScan)
                .ConfigureAwait(false);
        }
    }
}
