using NorveRix.Models.Enumerations;
using NorveRix.Settings.Interfaces.Provider;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.Provider;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace NorveRix.Management.Managers.Provider;

/// <summary>
/// Provides functionality for managing the selected data provider,
/// including loading, validating, and saving provider information.
/// </summary>
[AutomaticContainerRegistration(typeof(IProviderManager), ServiceReuse.Singleton, AutoResolveAtStartup = true)]
public class ProviderManager : IProviderManager, INotifyPropertyChanged
{
    private readonly ISettingManager _settingManager;
    private DataProviders _selectedProvider;
    private DataProviders _displayProvider;
    private bool _enableSaveButton;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProviderManager"/> class
    /// and loads the stored provider settings for current use.
    /// </summary>
    /// <param name="settingManager">The setting manager class.</param>
    public ProviderManager(ISettingManager settingManager)
    {
        _settingManager = settingManager;
        SupportedProviders = [DataProviders.Anidb, DataProviders.AniList];
        // This runs in the constructor, so settings are read once, when the singleton is created.
        LoadProviderDetails();
    }

    /// <summary>
    /// Gets the currently displayed data provider (read-only).
    /// </summary>
    public DataProviders DisplayProvider
    {
        get => _displayProvider;
        private set
        {
            if (_displayProvider == value) return;
            _displayProvider = value;
            OnPropertyChanged(nameof(DisplayProvider));
        }
    }

    /// <summary>
    /// Gets a value indicating whether the save button should be enabled.
    /// </summary>
    public bool EnableSaveButton
    {
        get => _enableSaveButton;
        private set
        {
            if (_enableSaveButton == value) return;
            _enableSaveButton = value;
            OnPropertyChanged(nameof(EnableSaveButton));
        }
    }

    /// <summary>
    /// Gets or sets the currently selected data provider.
    /// </summary>
    public DataProviders SelectedProvider
    {
        get => _selectedProvider;
        set
        {
            // The equality check means no notification is raised and the save state is not
            // recalculated when the same value is assigned again.
            if (_selectedProvider == value) return;
            _selectedProvider = value;
            OnPropertyChanged(nameof(SelectedProvider));
            // This is recomputed on every change, so choosing the stored provider again turns
            // saving back off.
            EnableSaveButton = SelectedProvider != DisplayProvider;
        }
    }

    /// <summary>
    /// Gets the list of supported data providers.
    /// </summary>
    public List<DataProviders> SupportedProviders { get; }

    /// <summary>
    /// Whenever a property of the provider manager changes, this event is fired.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Saves the currently selected provider details asynchronously.
    /// </summary>
    public async Task SaveProviderDetailsAsync()
    {
        // Nothing is written when the selection already matches the stored provider, so repeated
        // calls with an unchanged choice cause no save.
        if (DisplayProvider == SelectedProvider) return;
        // The button is disabled before the await, so it is already off while the write is in
        // progress.
        EnableSaveButton = false;
        var options = new ProviderOptions
        {
            DisplayProvider = SelectedProvider
        };
        var providerSetting = new DomainSettingModel(ProviderOptions.SettingName);
        providerSetting.SetValue(options);
        if (await _settingManager.SaveSettingsAsync(providerSetting).ConfigureAwait(false))
        {
            DisplayProvider = options.DisplayProvider;
        }
    }

    /// <summary>
    /// Loads the data provider into the memory.
    /// </summary>
    private void LoadProviderDetails()
    {
        var options = _settingManager.LoadSettings<ProviderOptions>(ProviderOptions.SettingName);
        // With no stored setting, options is null and AniList is the default rather than Anidb,
        // even though Anidb is in the supported list.
        DisplayProvider = options?.DisplayProvider ?? DataProviders.AniList;
        // Selection starts equal to the stored value, so EnableSaveButton stays false after
        // loading.
        SelectedProvider = DisplayProvider;
    }

    protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected void OnPropertyChanged(string propertyName)
    {
        Action raise = () => RaisePropertyChanged(propertyName);
        PropertyChangedNotificationInterceptor.Intercept(this, raise, propertyName);
    }
}
