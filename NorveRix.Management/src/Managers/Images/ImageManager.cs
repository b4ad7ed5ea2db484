/*
 * Stores image bytes for each provider in a container file and records each stored image in the
 * image repository. Bytes in use are also kept in memory. RetrieveImage answers from memory at
 * once; otherwise it registers the caller's pushback and queues the key for the background loop
 * started in the constructor. That loop reads the container or, once InjectMethods has supplied
 * the retrieval and storage functions, fetches the image remotely and schedules its storage. It
 * then caches the bytes and calls every waiting pushback. RequestShutdown stops the loop, saves
 * each provider's statistics and disposes the containers.
 */
using System.Collections.Concurrent;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Images;
using NorveRix.Models.SettingPersistence;
using NorveRix.Models.Storage;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Images;
using NorveRix.Settings.BatchRetrieval;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.ImageStorage;
using NorveRix.Settings.Interfaces.Provider;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using MisakaNetwork.TransferModels.Unified;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Caching;
using VaraniumSharp.Interfaces.GenericHelpers;

namespace NorveRix.Management.Managers.Images;

/// <summary>
/// Keeps each provider's images in its container file (<see cref="DataPathHelper.ImageStoragePath" />) and records
/// each stored image in the image repository. Images in use are held in memory until their entry leaves the cache;
/// an image that is neither in memory nor in the container is requested from the Misaka Network in the background
/// and handed to the caller's pushback once it arrives.
/// </summary>
[AutomaticContainerRegistration(typeof(IImageManager), ServiceReuse.Singleton)]
public sealed class ImageManager : IImageManager
{
    /// <summary>
    /// One container per provider, created in the constructor for each supported provider; the
    /// indexer lookups below assume the provider was among them.
    /// </summary>
    private readonly Dictionary<DataProviders, ImageContainer> _containers = new();
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    private readonly ILogger _logger;
    /// <summary>
    /// The callers waiting for each requested image; a request already waiting is not queued again.
    /// </summary>
    private readonly Dictionary<(DataProviders, DataTypes, int), List<Action<ImageSource?>>> _pendingRequests = new();
    /// <summary>
    /// Guards both the pending map and the decision to enqueue, so a key is queued at most once
    /// while it is pending.
    /// </summary>
    private readonly Lock _pendingRequestsLock = new();
    private readonly IRepositoryManager _repositoryManager;
    /// <summary>
    /// Keys waiting for the background loop; RequestShutdown closes it to further adding.
    /// </summary>
    private readonly BlockingCollection<(DataProviders Provider, DataTypes DataType, int EntryId)> _requestQueue = new();
    /// <summary>
    /// Filled by the loader and by saves, emptied per entry by RemoveImageFromCacheAsync, and the
    /// only source RebuildContainerAsync writes back from.
    /// </summary>
    private readonly ConcurrentDictionary<(DataProviders, DataTypes, int), byte[]> _retrievedImages = new();
    private readonly ISettingManager _settingManager;
    /// <summary>
    /// Cancelling it ends the blocking consumption in ProcessRequestsAsync.
    /// </summary>
    private readonly CancellationTokenSource _shutdown = new();
    /// <summary>
    /// Both functions stay null until InjectMethods; while the retrieval function is null, an image
    /// missing from the container loads as null.
    /// </summary>
    private Func<StorageTicket, Task<bool>>? _addStorageTicketFunc;
    private Func<int, DataProviders, DataTypes, TicketPriority, string, Task<(bool HasSucceeded, UnifiedImage? ImageData)>>? _imageRetrievalFunc;

    public ImageManager(ILogger logger, IRepositoryManager repositoryManager, ISettingManager settingManager,
        IProviderManager providerManager, DataPathHelper dataPathHelper, DispatcherQueueHelper dispatcherQueueHelper,
        IStaticMethodWrapper staticMethodWrapper)
    {
        _logger = logger.ForContext<ImageManager>();
        _repositoryManager = repositoryManager;
        _settingManager = settingManager;
        _dispatcherQueueHelper = dispatcherQueueHelper;
        ImageStorageOptions = new Dictionary<DataProviders, ImageStorageOptions>();
        foreach (var provider in providerManager.SupportedProviders)
        {
            // Persisted options are reused, or defaults when none were saved; Provider and
            // Location are then set anew on every start.
            var options = _settingManager.LoadSettings<ImageStorageOptions>(global::NorveRix.Settings.ImageStorage.ImageStorageOptions.SettingName(provider))
                          ?? new ImageStorageOptions();
            options.Provider = provider;
            options.Location = dataPathHelper.ImageStorageDirectory;
            options.SetStaticMethodWrapper(staticMethodWrapper);
            options.SetupFunctions(CleanupContainerAsync, RebuildContainerAsync);
            ImageStorageOptions[provider] = options;
            _containers[provider] = new ImageContainer(dataPathHelper.ImageStoragePath(provider));
            // Counts are recomputed from the container's entries, so the file rather than the
            // saved numbers decides them.
            UpdateStatistics(provider);
        }

        // The loop is not awaited and runs until shutdown cancels it.
        Task.Run(ProcessRequestsAsync);
    }

    public Dictionary<DataProviders, ImageStorageOptions> ImageStorageOptions { get; }

    public bool IsProcessing { get; private set; }

    public void InjectMethods(
        Func<int, DataProviders, DataTypes, TicketPriority, string, Task<(bool HasSucceeded, UnifiedImage? ImageData)>> imageRetrievalFunc,
        Func<StorageTicket, Task<bool>> addStorageTicketFunc)
    {
        _imageRetrievalFunc = imageRetrievalFunc;
        _addStorageTicketFunc = addStorageTicketFunc;
    }

    public Task RemoveImageFromCacheAsync(int entryId, DataProviders provider, DataTypes dataType)
    {
        // An eviction is counted only when the entry was held. The container keeps its copy, so a
        // later request goes through the queue and reads it from the file.
        if (_retrievedImages.TryRemove((provider, dataType, entryId), out _) &&
            ImageStorageOptions.TryGetValue(provider, out var options))
        {
            options.EvictedEntriesThisSession++;
        }

        return Task.CompletedTask;
    }

    public void RequestShutdown()
    {
        // Cancelling before completing lets the loop stop even while it waits for a key.
        _shutdown.Cancel();
        _requestQueue.CompleteAdding();
        foreach (var provider in ImageStorageOptions.Keys)
        {
            // Blocks until the statistics are saved, so they are written before the container is
            // disposed.
            SaveStatisticsAsync(provider).GetAwaiter().GetResult();
            _containers[provider].Dispose();
        }
    }

    /// <summary>
    /// Example: three callers asking for one uncached image get null, cause a single queued load,
    /// and each receive the image through its pushback. An unknown provider returns null, is not
    /// counted and queues nothing.
    /// </summary>
    public ImageSource? RetrieveImage(int entryId, DataProviders provider, DataTypes dataType, Action<ImageSource?>? imagePushback)
    {
        if (!ImageStorageOptions.TryGetValue(provider, out var options))
        {
            return null;
        }

        // Counted for every request to a known provider, including ones answered from memory.
        options.IncrementRequests();
        if (_retrievedImages.TryGetValue((provider, dataType, entryId), out var image))
        {
            return CreateImageSource(image);
        }

        lock (_pendingRequestsLock)
        {
            // Only the first requester creates the list and enqueues. Doing both inside the lock
            // keeps the loop from removing the key between this check and the add.
            if (!_pendingRequests.TryGetValue((provider, dataType, entryId), out var pushbacks))
            {
                pushbacks = [];
                _pendingRequests[(provider, dataType, entryId)] = pushbacks;
                _requestQueue.Add((provider, dataType, entryId));
            }

            // A request without a pushback still loads the image into memory for a later call.
            if (imagePushback is not null)
            {
                pushbacks.Add(imagePushback);
            }
        }

        return null;
    }

    public async Task<(bool success, ImageSource? imageSource)> SaveImageInStorageAsync(IEntity imageData, bool returnImageSource,
        Action<ImageSource?>? imagePushback)
    {
        // Anything that is not ImageData with data, or whose provider has no container, yields
        // (false, null) with nothing written.
        if (imageData is not ImageData { Data.Length: > 0 } image || !_containers.TryGetValue(image.Provider, out var container))
        {
            return (false, null);
        }

        var options = ImageStorageOptions[image.Provider];
        // Write returns the size previously stored under the key, or null when the key is new.
        var previousSize = container.Write(image.DataType, image.EntryId, image.Data);
        // Example: replacing a 40,000-byte image with a 50,000-byte one adds 0 images and 10,000
        // bytes; a new 50,000-byte image adds 1 and 50,000.
        UpdateStatistics(image.Provider, image.DataType, previousSize is null ? 1 : 0, image.Data.Length - (previousSize ?? 0));
        options.ContainerSizeInBytes = container.SizeInBytes;
        options.ImagesSavedThisSession++;
        options.LastItemStored = new KeyValuePair<DataTypes?, int?>(image.DataType, image.EntryId);
        options.LastStorageDate = DateTime.Now;

        // The repository keeps what is stored and when it was updated; the bytes stay in the container.
        var recorded = await _repositoryManager.RetrieveRepository<IImageRepository, ImageData>().AddOrUpdateAsync(new ImageData
        {
            DataType = image.DataType,
            EntryId = image.EntryId,
            Provider = image.Provider,
            LastUpdate = image.LastUpdate
        }).ConfigureAwait(false);

        // An image in use is replaced by the new one.
        var key = (image.Provider, image.DataType, image.EntryId);
        // Saves no one displays, such as the storage tickets from LoadImageAsync, add no memory
        // entry.
        if (returnImageSource || _retrievedImages.ContainsKey(key))
        {
            _retrievedImages[key] = image.Data;
        }

        ImageSource? imageSource = null;
        // The pushback is called only with a non-null source, so off Windows or on a decode
        // failure it is never called.
        if (returnImageSource || imagePushback is not null)
        {
            imageSource = CreateImageSource(image.Data);
            if (imageSource is not null)
            {
                imagePushback?.Invoke(imageSource);
            }
        }

        // Success reflects the repository record.
        return (recorded, returnImageSource ? imageSource : null);
    }

    /// <summary>
    /// Drops the images the image repository no longer holds as stored and compacts the container.
    /// </summary>
    private async Task CleanupContainerAsync(DataProviders provider)
    {
        // The flag is shared with the rebuild and the request loop; each clears or recomputes it
        // when done.
        IsProcessing = true;
        try
        {
            // Only entries whose IsDeleted is null count as stored; the set of their keys is what
            // the Compact predicate matches against.
            var stored = (await _repositoryManager.RetrieveRepository<IImageRepository, ImageData>()
                    .GetAllDataForProviderAsync(provider).ConfigureAwait(false))
                .Where(x => x.IsDeleted is null)
                .Select(x => (x.DataType, x.EntryId))
                .ToHashSet();
            _containers[provider].Compact(x => stored.Contains((x.DataType, x.EntryId)));
            UpdateStatistics(provider);
            await SaveStatisticsAsync(provider).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // Failures are logged and not rethrown, so the caller's task completes normally.
            _logger.Error(e, "An error occurred while cleaning up the {Provider} image container", provider);
        }
        finally
        {
            IsProcessing = false;
        }
    }

    /// <summary>
    /// WinUI images are made on the UI thread, and on Windows only; elsewhere there is no image to show.
    /// </summary>
    private ImageSource? CreateImageSource(byte[] data)
    {
        // Off Windows, cached bytes still give a null image and pushbacks are skipped.
        if (!OperatingSystem.IsWindows())
        {
            return null;
        }

        ImageSource? imageSource = null;
        try
        {
            // The calling thread blocks until the dispatcher has run the delegate, so imageSource
            // is set before it is read below.
            _dispatcherQueueHelper.ExecuteOnDispatcherQueueWithWait(() =>
            {
                var bitmap = new BitmapImage();
                bitmap.SetSource(new MemoryStream(data).AsRandomAccessStream());
                imageSource = bitmap;
            });
        }
        catch (Exception e)
        {
            // A dispatch or decode failure leaves the result null.
            _logger.Warning(e, "An image could not be created from the stored data");
        }

        return imageSource;
    }

    /// <summary>
    /// Finds a requested image in the container, or else asks the Misaka Network for it and queues it for storage.
    /// </summary>
    private async Task<byte[]?> LoadImageAsync(DataProviders provider, DataTypes dataType, int entryId)
    {
        var options = ImageStorageOptions[provider];
        // A container hit updates the load statistics and skips the remote request.
        var image = _containers[provider].Read(dataType, entryId);
        if (image is not null)
        {
            options.ImagesLoadedThisSession++;
            options.LastItemRetrieved = new KeyValuePair<DataTypes?, int?>(dataType, entryId);
            options.LastRetrievalDate = DateTime.Now;
            return image;
        }

        if (_imageRetrievalFunc is null)
        {
            return null;
        }

        // Counted before the request, whether or not it succeeds.
        options.UpdatedMisakaNetworkRequestCount();
        var (hasSucceeded, imageData) = await _imageRetrievalFunc(entryId, provider, dataType, TicketPriority.UserInteraction,
            $"Retrieving {provider} {dataType} image for {entryId}").ConfigureAwait(false);
        // An unsuccessful or empty result gives null; the loop then drops the pending pushbacks
        // without calling them.
        if (!hasSucceeded || imageData?.Data is not { Length: > 0 })
        {
            return null;
        }

        var storageModel = BatMap.Mapper.Map<UnifiedImage, ImageData>(imageData);
        // The storage ticket is not awaited. Its save asks for no source and gives no pushback, so
        // it writes only the container and repository, and refreshes the memory copy if that key
        // is cached. The bytes go back to the loop at once rather than after storage.
        _ = _addStorageTicketFunc?.Invoke(new StorageTicket(entryId, $"Store {provider} {dataType} image {entryId}", dataType,
            provider, storageModel, async entity => (await SaveImageInStorageAsync(entity, false, null).ConfigureAwait(false)).success));
        return imageData.Data;
    }

    private async Task ProcessRequestsAsync()
    {
        try
        {
            // Requests are handled one at a time; cancellation throws OperationCanceledException,
            // which the outer catch treats as shutdown.
            foreach (var (provider, dataType, entryId) in _requestQueue.GetConsumingEnumerable(_shutdown.Token))
            {
                IsProcessing = true;
                byte[]? image = null;
                try
                {
                    // A failed load leaves image null, so the pending entry is still removed below
                    // and the loop goes on.
                    image = await LoadImageAsync(provider, dataType, entryId).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "An error occurred while retrieving the {Provider} {DataType} image for {EntryId}",
                        provider, dataType, entryId);
                }

                List<Action<ImageSource?>>? pushbacks;
                lock (_pendingRequestsLock)
                {
                    // Callers that arrived during the load joined this list; once it is removed, a
                    // new request for the key can queue again.
                    _pendingRequests.Remove((provider, dataType, entryId), out pushbacks);
                }

                if (image is not null)
                {
                    _retrievedImages[(provider, dataType, entryId)] = image;
                    // One source is built and shared by every pushback, and only when there is at
                    // least one.
                    var imageSource = pushbacks is { Count: > 0 } ? CreateImageSource(image) : null;
                    if (imageSource is not null)
                    {
                        pushbacks!.ForEach(x => x(imageSource));
                    }
                }

                // Stays true while more keys wait.
                IsProcessing = _requestQueue.Count > 0;
            }
        }
        catch (OperationCanceledException)
        {
            // Shutdown was requested.
        }
    }

    /// <summary>
    /// Erases the container and writes the images held in memory into it again; the image batch retrievers then
    /// fetch every stored image anew.
    /// </summary>
    private async Task RebuildContainerAsync(DataProviders provider)
    {
        IsProcessing = true;
        try
        {
            var container = _containers[provider];
            // Erasing drops every image of this provider that is not held in memory.
            container.Erase();
            foreach (var ((imageProvider, dataType, entryId), image) in _retrievedImages)
            {
                if (imageProvider == provider)
                {
                    container.Write(dataType, entryId, image);
                }
            }

            // Statistics start over, are recounted from the rebuilt container and are saved.
            ImageStorageOptions[provider].ResetStatistics();
            UpdateStatistics(provider);
            await SaveStatisticsAsync(provider).ConfigureAwait(false);

            // Saved batch options are loaded, or defaults, then the whole object is saved back
            // under its setting name with the flag set.
            var batchOptions = await _settingManager.LoadSettingsAsync<BatchRetrievalOptions>(BatchRetrievalOptions.SettingName)
                                   .ConfigureAwait(false) ?? new BatchRetrievalOptions();
            batchOptions.AnidbAnimeImagesRebuildContainer = true;
            var setting = new DomainSettingModel(BatchRetrievalOptions.SettingName);
            setting.SetValue(batchOptions);
            await _settingManager.SaveSettingsAsync(setting).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while rebuilding the {Provider} image container", provider);
        }
        finally
        {
            IsProcessing = false;
        }
    }

    private async Task SaveStatisticsAsync(DataProviders provider)
    {
        // The same per-provider name the constructor loads from.
        var setting = new DomainSettingModel(global::NorveRix.Settings.ImageStorage.ImageStorageOptions.SettingName(provider));
        setting.SetValue(ImageStorageOptions[provider]);
        await _settingManager.SaveSettingsAsync(setting).ConfigureAwait(false);
    }

    /// <summary>
    /// Counts the container's images again.
    /// </summary>
    private void UpdateStatistics(DataProviders provider)
    {
        var options = ImageStorageOptions[provider];
        var entries = _containers[provider].Entries;
        // Each of the three types is counted and summed on its own; entries of any other type
        // appear only in ContainerSizeInBytes.
        options.AnimeImages = entries.Count(x => x.DataType == DataTypes.Anime);
        options.AnimeImageSizeInBytes = entries.Where(x => x.DataType == DataTypes.Anime).Sum(x => x.SizeInBytes);
        options.CharacterImages = entries.Count(x => x.DataType == DataTypes.Character);
        options.CharacterImageSizeInBytes = entries.Where(x => x.DataType == DataTypes.Character).Sum(x => x.SizeInBytes);
        options.SeiyuuImages = entries.Count(x => x.DataType == DataTypes.Seiyuu);
        options.SeiyuuImagesSizeInBytes = entries.Where(x => x.DataType == DataTypes.Seiyuu).Sum(x => x.SizeInBytes);
        options.ContainerSizeInBytes = _containers[provider].SizeInBytes;
    }

    /// <summary>
    /// Adds one stored image to the counts of its data type.
    /// </summary>
    private void UpdateStatistics(DataProviders provider, DataTypes dataType, int addedImages, long addedBytes)
    {
        var options = ImageStorageOptions[provider];
        // Other data types leave the counts unchanged.
        switch (dataType)
        {
            case DataTypes.Anime:
                options.AnimeImages += addedImages;
                options.AnimeImageSizeInBytes += addedBytes;
                break;
            case DataTypes.Character:
                options.CharacterImages += addedImages;
                options.CharacterImageSizeInBytes += addedBytes;
                break;
            case DataTypes.Seiyuu:
                options.SeiyuuImages += addedImages;
                options.SeiyuuImagesSizeInBytes += addedBytes;
                break;
        }
    }
}
