using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using NorveRix.Models.Enumerations;
using PropertyChanged; // ReSharper disable ExplicitCallerInfoArgument
using VaraniumSharp.Interfaces.GenericHelpers;

namespace NorveRix.Settings.ImageStorage;

/// <summary>
///     Configuration options for image storage, containing settings for where and how images are stored.
/// </summary>
public sealed class ImageStorageOptions : INotifyPropertyChanged
{
    /// <summary>
    /// These stay null until SetupFunctions is called. Until then the Run methods do nothing.
    /// </summary>
    private Func<DataProviders, Task>? _cleanupFunc;
    private Func<DataProviders, Task>? _containerRebuildFunc;
    /// <summary>
    /// The counters are plain fields so Interlocked can update them by ref. They are exposed
    /// read-only.
    /// </summary>
    private int _imagesRequestedFromMisakaNetwork;
    private int _imagesRequestedThisSession;
    private IStaticMethodWrapper? _staticMethodWrapper;

    public ImageStorageOptions()
    {
        Location = string.Empty;
        EnableContainerCleanup = true;
        EnableContainerRebuild = true;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     The number of anime images currently stored in the container.
    /// </summary>
    public int AnimeImages
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            // TotalImages is computed, so its change has to be raised here by name.
            OnPropertyChanged(nameof(TotalImages));
        }
    }

    /// <summary>
    ///     The total size in bytes of all anime images currently stored in the container.
    /// </summary>
    public long AnimeImageSizeInBytes
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged(nameof(TotalSizeInBytes));
        }
    }

    public int CharacterImages
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged(nameof(TotalImages));
        }
    }

    public long CharacterImageSizeInBytes
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged(nameof(TotalSizeInBytes));
        }
    }

    /// <summary>
    ///     A description of the image storage container, used for display purposes.
    /// </summary>
    [JsonIgnore]
    public string ContainerDescription
    {
        // Depends on Provider, whose setter raises the change for this property.
        get => $"Image storage container that is used to store {Provider} images.";
    }

    public long ContainerSizeInBytes
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     Determines if container cleanup can be enabled via the UI, do not change this value programatically,
    ///     to disable it call RunContainerCleanup
    /// </summary>
    [JsonIgnore]
    public bool EnableContainerCleanup
    {
        get;
        private set
        {
            if (field == value)
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     Determines if the container can be rebuilds via the UI, do not change this value programatically,
    ///     to disable it call RunContainerRebuild
    /// </summary>
    [JsonIgnore]
    public bool EnableContainerRebuild
    {
        get;
        private set
        {
            if (field == value)
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    /// Properties marked JsonIgnore are per-session or runtime state and are not serialized.
    /// </summary>
    [JsonIgnore]
    public int EvictedEntriesThisSession
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
        }
    }

    [JsonIgnore]
    public int ImagesLoadedThisSession
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The total number of images requested from the Misaka Network during the current session.
    ///     This property is zeroed out if RunContainerRebuild is called
    /// </summary>
    [JsonIgnore]
    public int ImagesRequestedFromMisakaNetwork => _imagesRequestedFromMisakaNetwork;

    /// <summary>
    ///     The total number of images requested from this application during the current session.
    ///     This property is zeroed out if RunContainerRebuild is called
    /// </summary>
    [JsonIgnore]
    public int ImagesRequestedThisSession => _imagesRequestedThisSession;

    [JsonIgnore]
    public int ImagesSavedThisSession
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The last item that was retrieved from the storage container.
    /// </summary>
    public KeyValuePair<DataTypes?, int?>? LastItemRetrieved
    {
        get;
        set
        {
            // A null pair and a pair holding two nulls are not equal, so switching between them
            // still counts as a change.
            if (EqualityComparer<KeyValuePair<DataTypes?, int?>?>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The last item that was stored in the storage container.
    /// </summary>
    public KeyValuePair<DataTypes?, int?>? LastItemStored
    {
        get;
        set
        {
            if (EqualityComparer<KeyValuePair<DataTypes?, int?>?>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The last date an item was retrieved from the storage container.
    /// </summary>
    public DateTime? LastRetrievalDate
    {
        get;
        set
        {
            if (Nullable.Equals(field, value))
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The last date an item was stored in the storage container.
    /// </summary>
    public DateTime? LastStorageDate
    {
        get;
        set
        {
            if (Nullable.Equals(field, value))
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The location of the image storage container, which can be a local path or an identifier for a remote storage
    ///     service.
    /// </summary>
    [JsonIgnore]
    public string Location
    {
        get;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal))
            {
                return;
            }

            field = value;
        }
    }

    /// <summary>
    ///     The data provider responsible for these image storage statistics
    /// </summary>
    public DataProviders Provider
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged(nameof(ContainerDescription));
        }
    }

    public int SeiyuuImages
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged(nameof(TotalImages));
        }
    }

    public long SeiyuuImagesSizeInBytes
    {
        get;
        set
        {
            if (field == value)
            {
                return;
            }

            field = value;
            OnPropertyChanged(nameof(TotalSizeInBytes));
        }
    }

    /// <summary>
    ///     The total number of images currently stored in the container.
    /// </summary>
    public int TotalImages { get => AnimeImages + SeiyuuImages + CharacterImages; }

    /// <summary>
    ///     The total size in bytes of all images currently stored in the container.
    /// </summary>
    public long TotalSizeInBytes { get => AnimeImageSizeInBytes + SeiyuuImagesSizeInBytes + CharacterImageSizeInBytes; }

    /// <summary>
    ///     Increments the count of images requested from this application during the current session.
    /// </summary>
    public void IncrementRequests()
    {
        // Interlocked keeps concurrent increments from being lost.
        Interlocked.Increment(ref _imagesRequestedThisSession);
    }

    /// <summary>
    ///     Opens the directory where the image files are stored.
    ///     Throws an exception if the directories do not exist or are locked by other processes.
    /// </summary>
    public void OpenDataDirectory()
    {
        // With no Location, or before SetStaticMethodWrapper is called, this returns without
        // starting a process.
        if (!string.IsNullOrEmpty(Location) && _staticMethodWrapper is not null)
        {
            _staticMethodWrapper.StartProcess(Location);
        }
    }

    /// <summary>
    ///     Resets the currently stored statistics within this object.
    /// </summary>
    public void ResetStatistics()
    {
        AnimeImages = 0;
        CharacterImages = 0;
        SeiyuuImages = 0;
        AnimeImageSizeInBytes = 0;
        CharacterImageSizeInBytes = 0;
        SeiyuuImagesSizeInBytes = 0;
        // This resets to a pair of two nulls, not to null, so the property still has a value
        // afterwards.
        LastItemRetrieved = new KeyValuePair<DataTypes?, int?>();
        LastRetrievalDate = null;
        LastItemStored = new KeyValuePair<DataTypes?, int?>();
        LastStorageDate = null;
    }

    /// <summary>
    ///     Runs the cleanup of the storage container,
    ///     cleans up items that are deemed expired and runs compaction on the container.
    /// </summary>
    public void RunContainerCleanup()
    {
        if (_cleanupFunc is not null)
        {
            // The work runs on the thread pool and is not awaited, so this returns at once. The
            // flag keeps cleanup disabled while the function runs.
            _ = Task.Run(async () =>
                         {
                             EnableContainerCleanup = false;
                             try
                             {
                                 await _cleanupFunc(Provider);
                             }
                             finally
                             {
                                 EnableContainerCleanup = true;
                             }
                         });
        }
    }

    /// <summary>
    ///     Erases the current storage container and rebuilds it from MemoryCache.
    /// </summary>
    public void RunContainerRebuild()
    {
        if (_containerRebuildFunc is not null)
        {
            _ = Task.Run(async () =>
                         {
                             // The setter is private and only the constructor sets it true. Once a
                             // rebuild starts, rebuild stays disabled for the life of this
                             // instance.
                             EnableContainerRebuild = false;
                             await _containerRebuildFunc(Provider);
                         });
        }
    }

    /// <summary>
    /// Optional. Without it, OpenDataDirectory does nothing.
    /// </summary>
    public void SetStaticMethodWrapper(IStaticMethodWrapper staticMethodWrapper)
    {
        _staticMethodWrapper = staticMethodWrapper;
    }

    /// <summary>
    ///     The name of the setting that will be stored in the database
    /// </summary>
    /// <returns>string</returns>
    public static string SettingName(DataProviders provider)
    {
        // The key is the prefix plus the enum member's name, so each provider gets its own
        // setting. A member named X gives "ImageStorageStatistics_X".
        return
            $"ImageStorageStatistics_{provider}";
    }

    /// <summary>
    ///     Sets the required functions for cleanup and container rebuild operations.
    /// </summary>
    /// <param name="cleanupFunc">The async function that performs container cleanup</param>
    /// <param name="containerRebuildFunc">The async function that performs container rebuild</param>
    public void SetupFunctions(Func<DataProviders, Task> cleanupFunc, Func<DataProviders, Task> containerRebuildFunc)
    {
        // Calling this again replaces both functions, and later runs use the new ones.
        _cleanupFunc = cleanupFunc;
        _containerRebuildFunc = containerRebuildFunc;
    }

    /// <summary>
    ///     Updates the counter for the number of times we've requested data from the Misaka Network
    /// </summary>
    public void UpdatedMisakaNetworkRequestCount()
    {
        Interlocked.Increment(ref _imagesRequestedFromMisakaNetwork);
    }

    /// <summary>
    /// CallerMemberName fills in the calling property's name. Computed properties are passed by
    /// name explicitly.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
