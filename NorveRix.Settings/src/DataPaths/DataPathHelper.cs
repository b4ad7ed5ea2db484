/*
 * Builds the storage directory and file paths by joining a base directory with fixed subfolder and
 * file names. The base path starts empty and is set only by Configure, from a Configuration's
 * DataPath. Until Configure runs, the properties return bare relative names such as "Database".
 * Every path is recomputed on each read, so a later Configure call moves all of them at once.
 * Registration as a singleton means every consumer shares one base path.
 */
using NorveRix.Models.Enumerations;
using NorveRix.Settings.JsonConfiguration;

using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Settings.DataPaths;

[AutomaticContainerRegistration(typeof(DataPathHelper), ServiceReuse.Singleton)]
public sealed class DataPathHelper
{
    private const string DatabaseDirectory          = "Database";
    private const string LayoutDirectory            = "Layout";
    private const string ExternalResourcesDirectory = "ExternalResources";
    private const string ImageContainerDirectory    = "Images";
    private const string IndexDirectory             = "Index";
    private const string AcmvDirectory = "MIMETOVs";
    private const string AvDumpStorageDirectory     = "AvDumpFiles";
    private const string AvDumpDirectory            = "AVDump";
    private const string AvDumpExecutable           = "AVDump2CL.exe";

    public DataPathHelper()
    {
        BasePath = string.Empty;
    }

    public string AcmvStoragePath    => Path.Combine(BasePath, AcmvDirectory);
    /// <summary>
    /// The result is a file path, not a folder; for example, a base of C:\Data gives
    /// C:\Data\AVDump\AVDump2CL.exe.
    /// </summary>
    public string AvDumpPath        => Path.Combine(BasePath, AvDumpDirectory, AvDumpExecutable);
    public string AvDumpStoragePath => Path.Combine(BasePath, AvDumpStorageDirectory);
    public string BasePath               { get; private set; }
    public string DefaultDatabasePath    => Path.Combine(BasePath, DatabaseDirectory);
    public string ExternalResourcesPath  => Path.Combine(BasePath, ExternalResourcesDirectory);

    public string ImageStorageDirectory => Path.Combine(BasePath, ImageContainerDirectory);

    public string IndexStoragePath  => Path.Combine(BasePath, IndexDirectory);
    public string LayoutStoragePath => Path.Combine(BasePath, LayoutDirectory);

    public void Configure(Configuration configuration)
    {
        BasePath = configuration.DataPath;
    }

    /// <summary>
    /// Each provider gets its own .cfs file, named from the enum value's text, inside the Images
    /// folder under the base path.
    /// </summary>
    public string ImageStoragePath(DataProviders provider)
    {
        return Path.Combine(ImageStorageDirectory, $"{provider}.cfs");
    }
}
