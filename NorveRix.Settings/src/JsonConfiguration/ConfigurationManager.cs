/*
 * Loads the application configuration once and passes it to the database, logging and data-path
 * option objects. RetrieveConfigurationAsync makes sure the config directory exists, then reads
 * and deserializes the JSON file through the source-generated context. If the file is missing, or
 * deserializes to null, it writes a default configuration instead. A one-slot semaphore makes
 * concurrent loads run one after another, and the _dataLoaded flag makes any later call throw.
 */
using System.Text.Json;
using NorveRix.Settings.Database;
using NorveRix.Settings.DataPaths;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Settings.Logging;
using Microsoft.Extensions.Logging;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.Interfaces.Wrappers;

namespace NorveRix.Settings.JsonConfiguration;

[AutomaticContainerRegistration(typeof(IConfigurationManager), ServiceReuse.Singleton)]
public sealed class ConfigurationManager : IConfigurationManager
{
    /// <summary>
    /// {0} takes the config directory, so the database file sits in its Database subfolder. For
    /// example, C:\Cfg gives AttachDbFileName=C:\Cfg\Database\NorveRixDatabase.mdf.
    /// </summary>
    private const string BaseConnectionString = @"Data Source=(LocalDB)\mssqllocaldb;Integrated Security=True;Initial Catalog=NorveRixDatabase;AttachDbFileName={0}\Database\NorveRixDatabase.mdf";
    private readonly IConfigPathBuilder _configPathBuilder;
    private readonly DatabaseOptions _databaseOptions;
    private readonly DataPathHelper _dataPathHelper;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFileWrapper _fileWrapper;
    private readonly LoggingOptions _loggingOptions;
    /// <summary>
    /// Count of 1 makes this an async lock, so only one LoadConfigurationAsync body runs at a time;
    /// the first caller to finish sets _dataLoaded and every later caller throws.
    /// </summary>
    private readonly SemaphoreSlim _semaphore;
    private bool _dataLoaded;

    public ConfigurationManager(IFileWrapper fileWrapper, IConfigPathBuilder configPathBuilder, IDirectoryWrapper directoryWrapper, DatabaseOptions databaseOptions, LoggingOptions loggingOptions, DataPathHelper dataPathHelper)
    {
        _fileWrapper = fileWrapper;
        _configPathBuilder = configPathBuilder;
        _directoryWrapper = directoryWrapper;
        _databaseOptions = databaseOptions;
        _loggingOptions = loggingOptions;
        _dataPathHelper = dataPathHelper;
        _semaphore = new SemaphoreSlim(1);
    }

    /// <summary>
    ///     Loads the configuration either from disk or from default values if no configuration file exists.
    ///     DEV NOTE: You may only call this method once.
    /// </summary>
    /// <exception cref="System.InvalidOperationException">Thrown when the configuration has already been loaded </exception>
    public async Task LoadConfigurationAsync()
    {
        try
        {
            await _semaphore.WaitAsync();
            if (_dataLoaded)
            {
                throw new InvalidOperationException("Configuration has already been loaded. The configuration may only be loaded once");
            }

            var configuration = await RetrieveConfigurationAsync().ConfigureAwait(false);

            // All three option objects read their settings from the same Configuration instance.
            // _dataLoaded is set only after all three return, so if one throws the flag stays
            // false and another call can load again.
            _databaseOptions.Configure(configuration);
            _loggingOptions.Configure(configuration);
            _dataPathHelper.Configure(configuration);

            _dataLoaded = true;
        }
        finally
        {
            _semaphore.Release();
        }
    }

    private async Task<Configuration?> LoadConfigurationFromFileAsync()
    {
        var contents = await _fileWrapper.ReadAllTextAsync(_configPathBuilder.ConfigFilePath).ConfigureAwait(false);
        // A file holding just the JSON literal null yields null here, which
        // RetrieveConfigurationAsync treats the same as a missing file.
        return JsonSerializer.Deserialize(contents, ConfigurationJsonContext.Default.Configuration);
    }

    /// <summary>
    ///     Retrieves the configuration loading it from the file if it exists or creating it if it does not
    /// </summary>
    /// <returns>A valid configuration object</returns>
    private async Task<Configuration> RetrieveConfigurationAsync()
    {
        // Created before anything else so the default file written below has a folder to go into.
        _directoryWrapper.CreateDirectory(_configPathBuilder.ConfigDirectory);

        if (_fileWrapper.FileExists(_configPathBuilder.ConfigFilePath))
        {
            var configuration = await LoadConfigurationFromFileAsync().ConfigureAwait(false);
            if (configuration is not null)
            {
                return configuration;
            }
        }

        // Every default path sits under the config directory; for example, C:\Cfg gives a log path
        // of C:\Cfg\log.txt. Seq logging starts off, with an empty host.
        var config = new Configuration
        {
            DataPath = _configPathBuilder.ConfigDirectory,
            LogFileEnabled = true,
            LogFilePath = Path.Combine(_configPathBuilder.ConfigDirectory, "log.txt"),
            LogLevel = LogLevel.Information.ToString(),
            SeqEnabled = false,
            SeqHost = string.Empty,
            XeDatabaseConnectionString = string.Format(BaseConnectionString, _configPathBuilder.ConfigDirectory)
        };

        // Persisting the defaults means the next start reads them from disk. A file that existed
        // but deserialized to null is overwritten here.
        var serialized = JsonSerializer.Serialize(config, ConfigurationJsonContext.Default.Configuration);
        await _fileWrapper.WriteAllTextAsync(_configPathBuilder.ConfigFilePath, serialized).ConfigureAwait(false);

        return config;
    }
}
