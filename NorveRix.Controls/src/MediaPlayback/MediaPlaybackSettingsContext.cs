/*
 * Backs a media playback settings view with a watch threshold percentage and an editable list of
 * media player driver configurations, stored as one SharedPlaybackOptions value under
 * SharedPlaybackOptions.SettingName. _playbackOptions holds the last loaded state, and edits to
 * the threshold or the selected DriverDisplayModel are compared against it to enable the save and
 * cancel buttons. Cancel rebuilds the list from that stored state. SaveSettingsAsync merges the
 * list into it, persists it through the setting manager, passes the threshold to the media player
 * manager and reloads. Every property notification is handed to
 * PropertyChangedNotificationInterceptor rather than raised directly.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.MediaPlayback;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.MediaPlayback;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.Interfaces.Pickers;

namespace NorveRix.Controls.MediaPlayback;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(MediaPlaybackSettingsContext))]
public sealed class MediaPlaybackSettingsContext : INotifyPropertyChanged
{
    private readonly IMediaPlayerManager _mediaPlayerManager;
    private readonly IPickerWrapper _pickerWrapper;
    private readonly ISettingManager _settingManager;

    private string _displayPercentage = string.Empty;
    private bool _enableCancelButton;
    private bool _enableConfig;
    private bool _enableSaveButton;
    /// <summary>
    /// Last loaded or saved options, used as the baseline by the button-state checks and by Cancel;
    /// null when nothing has been stored yet.
    /// </summary>
    private SharedPlaybackOptions? _playbackOptions;
    private DriverDisplayModel? _selectedDriverConfiguration;
    private int _watchThreshold;

    public MediaPlaybackSettingsContext(ISettingManager settingManager, IMediaDriverFactory mediaDriverFactory, IPickerWrapper pickerWrapper, IMediaPlayerManager mediaPlayerManager)
    {
        _settingManager = settingManager;
        _pickerWrapper = pickerWrapper;
        _mediaPlayerManager = mediaPlayerManager;
        // Driver list is read once here; configurations are matched to it by DriverId to set
        // SelectedDriver.
        MediaPlayerDrivers = new ObservableCollection<MediaPlayerDriverAttribute>(mediaDriverFactory.AvailableDrivers.Values);
        DriverConfigurations = new ObservableCollection<DriverDisplayModel>();
        // Set before LoadSettings because a stored threshold of 0 equals the field's default, so
        // the WatchThreshold setter returns early and never writes the text; "0%" already matches
        // that case.
        DisplayPercentage = "0%";
        // Passing true selects the stored default configuration once the list is filled.
        LoadSettings(true);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string DisplayPercentage
    {
        get => _displayPercentage;
        set
        {
            if (string.Equals(_displayPercentage, value, StringComparison.Ordinal))
            {
                return;
            }
            _displayPercentage = value;
            OnPropertyChanged(nameof(DisplayPercentage));
        }
    }

    public ObservableCollection<DriverDisplayModel> DriverConfigurations { get; }

    public bool EnableCancelButton
    {
        get => _enableCancelButton;
        private set
        {
            if (_enableCancelButton == value)
            {
                return;
            }
            _enableCancelButton = value;
            OnPropertyChanged(nameof(EnableCancelButton));
        }
    }

    public bool EnableConfig
    {
        get => _enableConfig;
        private set
        {
            if (_enableConfig == value)
            {
                return;
            }
            _enableConfig = value;
            OnPropertyChanged(nameof(EnableConfig));
        }
    }

    public bool EnableSaveButton
    {
        get => _enableSaveButton;
        private set
        {
            if (_enableSaveButton == value)
            {
                return;
            }
            _enableSaveButton = value;
            OnPropertyChanged(nameof(EnableSaveButton));
        }
    }

    public ObservableCollection<MediaPlayerDriverAttribute> MediaPlayerDrivers { get; }

    public DriverDisplayModel? SelectedDriverConfiguration
    {
        get => _selectedDriverConfiguration;
        set
        {
            if (Equals(_selectedDriverConfiguration, value))
            {
                return;
            }
            // Handlers are moved from the old selection to the new one, so only the selected
            // configuration's edits and default changes are observed.
            if (_selectedDriverConfiguration != null)
            {
                _selectedDriverConfiguration.ValueChanged -= SelectedDriverConfigurationOnValueChanged;
                _selectedDriverConfiguration.DefaultChanged -= SelectedDriverConfigurationOnDefaultChanged;
            }
            _selectedDriverConfiguration = value;
            OnPropertyChanged(nameof(SelectedDriverConfiguration));
            if (_selectedDriverConfiguration != null)
            {
                _selectedDriverConfiguration.ValueChanged += SelectedDriverConfigurationOnValueChanged;
                _selectedDriverConfiguration.DefaultChanged += SelectedDriverConfigurationOnDefaultChanged;
            }
            // Editing controls are available only while a configuration is selected.
            EnableConfig = value != null;
        }
    }

    public int WatchThreshold
    {
        get => _watchThreshold;
        set
        {
            if (_watchThreshold == value)
            {
                return;
            }
            _watchThreshold = value;
            OnPropertyChanged(nameof(WatchThreshold));
            // Keeps the text in step with the number, e.g. 80 becomes "80%", then compares against
            // the stored threshold.
            DisplayPercentage = $"{value}%";
            SetButtonState();
        }
    }

    public void AddNewDriverConfiguration()
    {
        // The first configuration in an empty list becomes the default; it is not yet selected, so
        // no DefaultChanged handler is attached when IsDefault is set here.
        var newConfig = new DriverDisplayModel
        {
            ConfigurationName = "New",
            IsDefault = DriverConfigurations.Count == 0,
        };
        DriverConfigurations.Add(newConfig);
        SelectedDriverConfiguration = newConfig;
        EnableSaveButton = true;
        EnableCancelButton = true;
    }

    public async Task BrowseForMediaPlayer()
    {
        // A cancelled pick yields null, which clears the path to an empty string.
        var result = await _pickerWrapper.PickSingleFileToOpenAsync([".exe"]).ConfigureAwait(false);
        if (SelectedDriverConfiguration != null)
        {
            SelectedDriverConfiguration.ExecutablePath = result?.Path ?? string.Empty;
        }
    }

    public void Cancel()
    {
        // Reverts in three passes: restore stored entries in place, drop entries that were never
        // saved, then re-add stored entries that were removed from the list.
        WatchThreshold = _playbackOptions?.WatchThreshold ?? 0;
        List<DriverDisplayModel> removeConfigurations = [];
        foreach (var entry in DriverConfigurations)
        {
            var setting = _playbackOptions?.AvailableSettings.Find(x => x.ConfigurationGuid == entry.ConfigurationGuid);
            if (setting != null)
            {
                entry.Update(setting);
                entry.SelectedDriver = MediaPlayerDrivers.FirstOrDefault(x => x.DriverId == entry.DriverId);
                continue;
            }

            removeConfigurations.Add(entry);
        }

        // Removal happens after the loop because changing the collection while enumerating it
        // throws.
        removeConfigurations.ForEach(x => DriverConfigurations.Remove(x));

        // index follows the stored order, so with stored [A, B, C] and list [A, C], B is inserted
        // at 1 and the list becomes [A, B, C].
        var index = 0;
        foreach (var entry in _playbackOptions?.AvailableSettings ?? Enumerable.Empty<MediaPlayerDriverSettings>())
        {
            if (DriverConfigurations.All(x => x.ConfigurationGuid != entry.ConfigurationGuid))
            {
                var newConfig = new DriverDisplayModel(entry);
                DriverConfigurations.Insert(index, newConfig);
                newConfig.SelectedDriver = MediaPlayerDrivers.FirstOrDefault(x => x.DriverId == newConfig.DriverId);
            }

            index++;
        }

        // Ends with the default selected, or no selection if none is marked default.
        SelectedDriverConfiguration = DriverConfigurations.FirstOrDefault(x => x.IsDefault);
    }

    public void RemoveDriverConfiguration()
    {
        var setting = SelectedDriverConfiguration;
        if (setting == null)
        {
            return;
        }
        DriverConfigurations.Remove(setting);
        // The first remaining entry is selected before default handling, so any DefaultChanged it
        // raises reaches the handler that clears other defaults.
        SelectedDriverConfiguration = DriverConfigurations.FirstOrDefault();
        // Removing the default hands that role to the first remaining configuration; an emptied
        // list keeps no default and no selection.
        if (setting.IsDefault && DriverConfigurations.Count > 0)
        {
            SelectedDriverConfiguration = DriverConfigurations[0];
            SelectedDriverConfiguration.IsDefault = true;
        }
        EnableSaveButton = true;
        EnableCancelButton = true;
    }

    public async Task SaveSettingsAsync()
    {
        // With nothing stored yet, a fresh options object is filled and saved.
        _playbackOptions ??= new SharedPlaybackOptions();
        _playbackOptions.WatchThreshold = WatchThreshold;
        var settingBase = new DomainSettingModel(SharedPlaybackOptions.SettingName);
        // Configurations removed from the list leave the stored options too.
        _playbackOptions.AvailableSettings.RemoveAll(x => DriverConfigurations.All(z => z.ConfigurationGuid != x.ConfigurationGuid));

        // Each list entry writes into the stored entry with the same ConfigurationGuid, or into a
        // new one appended to the stored list.
        foreach (var entry in DriverConfigurations)
        {
            var setting = _playbackOptions.AvailableSettings.Find(x => x.ConfigurationGuid == entry.ConfigurationGuid);
            if (setting == null)
            {
                setting = new MediaPlayerDriverSettings();
                _playbackOptions.AvailableSettings.Add(setting);
            }

            entry.UpdateStorageModel(setting);
        }

        settingBase.SetValue(_playbackOptions);
        await _settingManager.SaveSettingsAsync(settingBase).ConfigureAwait(false);
        // Entries are marked saved only after the awaited save completes; if it throws, this and
        // the reload are skipped.
        foreach (var entry in DriverConfigurations)
        {
            entry.IsSaved = true;
        }
        _mediaPlayerManager.UpdateProgressPercentageValue(_playbackOptions.WatchThreshold);
        // Passing false keeps the current selection while existing entries are refreshed from the
        // reloaded options.
        LoadSettings(false);
        // Compares only the threshold, so after a successful save both buttons normally turn off.
        SetButtonState();
    }

    private void LoadSettings(bool resetDefault)
    {
        // A null result leaves the list untouched and sets the threshold to 97.
        _playbackOptions = _settingManager.LoadSettings<SharedPlaybackOptions>(SharedPlaybackOptions.SettingName);
        if (_playbackOptions == null)
        {
            WatchThreshold = 97;
            return;
        }
        WatchThreshold = _playbackOptions.WatchThreshold;
        foreach (var entry in _playbackOptions.AvailableSettings)
        {
            // Entries already shown are updated in place by ConfigurationGuid; unknown ones are
            // appended with their driver matched by DriverId.
            if (DriverConfigurations.Any(x => x.ConfigurationGuid == entry.ConfigurationGuid))
            {
                DriverConfigurations.First(x => x.ConfigurationGuid == entry.ConfigurationGuid).Update(entry);
                continue;
            }

            var driverEntry = new DriverDisplayModel(entry);
            driverEntry.SelectedDriver = MediaPlayerDrivers.FirstOrDefault(x => x.DriverId == driverEntry.DriverId);
            DriverConfigurations.Add(driverEntry);
        }

        if (resetDefault && DriverConfigurations.Count > 0)
        {
            SelectedDriverConfiguration = DriverConfigurations.FirstOrDefault(x => x.IsDefault);
        }
    }

    /// <summary>
    /// Keeps one default: when the sender becomes default, every other configuration marked default
    /// is cleared. Unsetting the default clears nothing.
    /// </summary>
    private void SelectedDriverConfigurationOnDefaultChanged(object? sender, EventArgs e)
    {
        if (sender is not DriverDisplayModel config)
        {
            return;
        }

        if (config.IsDefault)
        {
            foreach (var driver in DriverConfigurations.Where(x => x.IsDefault && !ReferenceEquals(x, config)))
            {
                driver.IsDefault = false;
            }
        }
    }

    private void SelectedDriverConfigurationOnValueChanged(object? sender, EventArgs eventArgs)
    {
        var configToCheck = SelectedDriverConfiguration;
        if (configToCheck == null)
        {
            return;
        }
        // A selected configuration with no stored match has never been saved, so both buttons are
        // enabled.
        var result = _playbackOptions?.AvailableSettings.Find(item => item.ConfigurationGuid == configToCheck.ConfigurationGuid);
        if (result == null)
        {
            EnableSaveButton = true;
            EnableCancelButton = true;
            return;
        }

        // Any differing field enables both buttons; this check looks only at the selected
        // configuration and ignores the threshold.
        EnableSaveButton = result.ConfigurationName != configToCheck.ConfigurationName ||
                           result.DriverId != configToCheck.DriverId ||
                           result.ExecutablePath != configToCheck.ExecutablePath ||
                           result.IsDefault != configToCheck.IsDefault ||
                           result.Port != configToCheck.Port ||
                           result.RemoteIp != configToCheck.RemoteIp ||
                           result.RemoteConnection != configToCheck.RemoteConnection;

        EnableCancelButton = EnableSaveButton;
    }

    private void SetButtonState()
    {
        var currentSetting = WatchThreshold;
        // savedSetting is a nullable int, so with no stored options any threshold, e.g. 97,
        // compares unequal and enables saving.
        var savedSetting = _playbackOptions?.WatchThreshold;
        EnableSaveButton = currentSetting != savedSetting;
        EnableCancelButton = EnableSaveButton;
    }

    private void RaisePropertyChanged(string propertyName)
    {
        // Copies the delegate to a local so the null check and the call use the same handler list.
        var propertyChanged = this.PropertyChanged;
        if (propertyChanged != null)
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private void OnPropertyChanged(string propertyName)
    {
        // The interceptor receives the action that raises the event, together with the property
        // name.
        Action raisePropertyChanged = () => this.RaisePropertyChanged(propertyName);
        PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChanged, propertyName);
    }
}
