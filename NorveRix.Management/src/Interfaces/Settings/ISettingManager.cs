/*
 * Loads and saves settings by key, with a separate store for computer-specific values. Each save
 * reports success as a bool.
 */
using NorveRix.Models.SettingPersistence;

namespace NorveRix.Management.Interfaces.Settings;

public interface ISettingManager
{
    T LoadComputerSpecificSetting<T>(string key) where T : class;

    /// <summary>
    /// The async loaders may return null, while the sync ones are declared non-null.
    /// </summary>
    Task<T?> LoadComputerSpecificSettingAsync<T>(string key) where T : class;

    T LoadSettings<T>(string key) where T : class;

    Task<T?> LoadSettingsAsync<T>(string key) where T : class;

    Task<bool> SaveComputerSpecificSettingAsync(DomainSettingModel model);

    Task<bool> SaveSettingsAsync(DomainSettingModel model);
}
