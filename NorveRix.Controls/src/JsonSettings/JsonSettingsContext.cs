/*
 * Holds the application settings that are stored as JSON in the file at the config path, and
 * exposes each one as a property that raises change events for binding. The constructor sets
 * placeholder values, then on a thread-pool task loads the file and calls the base class's
 * CancelChanges. Loading copies a deserialized Configuration into the properties. Saving builds a
 * Configuration from the current values, writes it back and reports success as a bool. Picker and
 * process helpers let the user choose or open the data directory and the log file.
 */
using NorveRix.Settings.Interfaces;
using NorveRix.Settings.Interfaces.JsonConfiguration;
using NorveRix.Settings.JsonConfiguration;
using Serilog;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;
using VaraniumSharp.Configuration;
using VaraniumSharp.Interfaces.GenericHelpers;
using VaraniumSharp.Interfaces.Wrappers;
using VaraniumSharp.WinUI.Interfaces.Pickers;

namespace NorveRix.Controls.JsonSettings
{
    [ExcludeFromCodeCoverage]
    [AutomaticContainerRegistration(typeof(JsonSettingsContext))]
    public sealed partial class JsonSettingsContext : ReconfigurableSettingBase
    {
        private readonly IConfigPathBuilder _configPathBuilder;
        private readonly IFileWrapper _fileWrapper;
        private readonly ILogger _logger;
        private readonly IPickerWrapper _pickerWrapper;
        private readonly IStaticMethodWrapper _staticMethodWrapper;

        public JsonSettingsContext(
                IFileWrapper fileWrapper,
                IConfigPathBuilder configPathBuilder,
                ILogger logger,
                IStaticMethodWrapper staticMethodWrapper,
                IPickerWrapper pickerWrapper)
        {
            _fileWrapper = fileWrapper;
            _configPathBuilder = configPathBuilder;
            _logger = logger;
            _staticMethodWrapper = staticMethodWrapper;
            _pickerWrapper = pickerWrapper;

            // These placeholders keep the string properties non-null until the file has been read.
            // DataPath starts as the text None rather than empty.
            DataPath = "None";
            XeDatabaseConnectionString = string.Empty;
            LogFilePath = string.Empty;
            LogLevel = string.Empty;
            SeqHost = string.Empty;
            // The task is discarded, so the constructor returns before loading finishes and the
            // properties may change later from a pool thread. CancelChanges runs only after
            // LoadSettingsAsync completes.
            _ = Task.Run(async () =>
            {
                await LoadSettingsAsync().ConfigureAwait(false);
                CancelChanges();
            });
        }

        /// <summary>
        /// Each setter compares values ordinally and returns early when they are equal, so
        /// OnPropertyFired fires only on a real change. For example, assigning the same path twice
        /// notifies only once.
        /// </summary>
        public string DataPath { get; private set { if (string.Equals(field, value, StringComparison.Ordinal)) return; field = value; OnPropertyFired(); } }

        public bool LogFileEnabled { get; set { if (field == value) return; field = value; OnPropertyFired(); } }

        public string LogFilePath { get; private set { if (string.Equals(field, value, StringComparison.Ordinal)) return; field = value; OnPropertyFired(); } }

        public string LogLevel { get; set { if (string.Equals(field, value, StringComparison.Ordinal)) return; field = value; OnPropertyFired(); } }

        public bool SeqEnabled { get; set { if (field == value) return; field = value; OnPropertyFired(); } }

        public string SeqHost { get; set { if (string.Equals(field, value, StringComparison.Ordinal)) return; field = value; OnPropertyFired(); } }

        public string XeDatabaseConnectionString { get; set { if (string.Equals(field, value, StringComparison.Ordinal)) return; field = value; OnPropertyFired(); } }

        public void OpenDataDirectory()
        {
            // Nothing happens when DataPath is null or empty. The placeholder None is not empty,
            // so it is passed on to the wrapper.
            if (!string.IsNullOrEmpty(DataPath))
            {
                _staticMethodWrapper.StartProcess(DataPath);
            }
        }

        public void OpenLogPath()
        {
            if (!string.IsNullOrEmpty(LogFilePath))
            {
                _staticMethodWrapper.StartProcess(LogFilePath);
            }
        }

        public async Task SelectDataDirectoryAsync()
        {
            // ConfigureAwait(true) resumes on the captured context, so the setter's change
            // notification is raised there. A null result leaves DataPath unchanged.
            if (await _pickerWrapper.PickFolderAsync().ConfigureAwait(true) is { } folder)
            {
                DataPath = folder.Path;
            }
        }

        public async Task SelectLogFileAsync()
        {
            // The picker offers one file type, Log File, with the .txt extension. A null result
            // keeps the current LogFilePath.
            if (await _pickerWrapper.PickSaveFileAsync(new KeyValuePair<string, List<string>>("Log File", [".txt"]), "acmxelog").ConfigureAwait(true) is { } file)
            {
                LogFilePath = file.Path;
            }
        }

        protected override async Task ExecuteDataLoadAsync()
        {
            // Exceptions from reading the file or parsing it propagate to the caller.
            var jsonData = await _fileWrapper.ReadAllTextAsync(_configPathBuilder.ConfigFilePath).ConfigureAwait(false);
            HandleDataPopulation(jsonData);
        }

        protected async override Task<bool> ExecuteDataPersistanceAsync()
        {
            try
            {
                // This takes a snapshot of all seven properties, the same set that
                // HandleDataPopulation copies back. A save followed by a load therefore restores
                // every value.
                var configObject = new Configuration
                {
                    DataPath = DataPath,
                    LogFileEnabled = LogFileEnabled,
                    LogFilePath = LogFilePath,
                    LogLevel = LogLevel,
                    SeqEnabled = SeqEnabled,
                    SeqHost = SeqHost,
                    XeDatabaseConnectionString = XeDatabaseConnectionString,
                };
                // Serialization uses the source-generated ConfigurationJsonContext metadata rather
                // than reflection.
                var jsonData = JsonSerializer.Serialize(configObject, ConfigurationJsonContext.Default.Configuration);
                await _fileWrapper.WriteAllTextAsync(_configPathBuilder.ConfigFilePath, jsonData).ConfigureAwait(false);
                return true;
            }
            catch (Exception e)
            {
                // Any failure during serialization or writing is logged with the file path and
                // returned as false instead of propagating.
                _logger.Error(e, "An error occurred while trying to save JSON Configuration to {ConfigurationPath}", _configPathBuilder.ConfigFilePath);
                return false;
            }
        }

        private void HandleDataPopulation(string jsonData)
        {
            // Deserialize returns null for the JSON literal null; that case is logged as a warning
            // and leaves every property as it was. Malformed JSON throws instead.
            if (JsonSerializer.Deserialize(jsonData, ConfigurationJsonContext.Default.Configuration) is not { } jsonConfiguration)
            {
                _logger.Warning("An error occurred while loading JSON Configuration from {ConfigurationPath}", _configPathBuilder.ConfigFilePath);
                return;
            }

            // These assignments go through the change-checking setters, so only values that differ
            // from the current ones raise events.
            DataPath = jsonConfiguration.DataPath;
            LogFileEnabled = jsonConfiguration.LogFileEnabled;
            LogFilePath = jsonConfiguration.LogFilePath;
            LogLevel = jsonConfiguration.LogLevel;
            SeqEnabled = jsonConfiguration.SeqEnabled;
            SeqHost = jsonConfiguration.SeqHost;
            XeDatabaseConnectionString = jsonConfiguration.XeDatabaseConnectionString;
        }
    }
}
