/*
 * Declares image retrieval and storage yielding UI ImageSource values. It exposes per-provider
 * storage options, a processing flag and a shutdown request.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Models.Storage;
using NorveRix.Settings.ImageStorage;
using Microsoft.UI.Xaml.Media;
using MisakaNetwork.TransferModels.Unified;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Management.Interfaces.Managers;

public interface IImageManager
{
    Dictionary<DataProviders, ImageStorageOptions> ImageStorageOptions { get; }
    bool IsProcessing { get; }

    /// <summary>
    /// The first delegate matches IApiManager.RetrieveImageFromMisakaNetworkAsync in its parameter
    /// and result types. The second takes a StorageTicket and returns a bool.
    /// </summary>
    void InjectMethods(Func<int, DataProviders, DataTypes, TicketPriority, string, Task<(bool HasSucceeded, UnifiedImage? ImageData)>> imageRetrievalFunc,
                       Func<StorageTicket, Task<bool>> addStorageTicketFunc);
    Task RemoveImageFromCacheAsync(int entryId, DataProviders provider, DataTypes dataType);
    void RequestShutdown();
    /// <summary>
    /// Synchronous and may return null. It accepts an optional callback that receives a nullable
    /// ImageSource.
    /// </summary>
    ImageSource? RetrieveImage(int entryId, DataProviders provider, DataTypes dataType, Action<ImageSource?>? imagePushback);
    Task<(bool success, ImageSource? imageSource)> SaveImageInStorageAsync(IEntity imageData, bool returnImageSource, Action<ImageSource?>? imagePushback);
}
