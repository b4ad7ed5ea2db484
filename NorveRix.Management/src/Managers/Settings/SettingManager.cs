/*
 * Stores and retrieves settings by string key through a setting repository that is fetched from
 * the repository manager on each call. The computer-specific methods suffix the key with the
 * machine fingerprint from the computer ID assistant and then delegate to the plain load and save
 * methods. Settings saved per computer can therefore only be read back through the
 * computer-specific loaders.
 */
using System;
using System.Threading.Tasks;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using NorveRix.Repository.Interfaces;
using NorveRix.Repository.Interfaces.Settings;
using NorveRix.Models.SettingPersistence;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Management.Interfaces.Assistants;
namespace NorveRix.Management.Managers.Settings;

/// <summary>
/// Singleton
/// </summary>
[AutomaticContainerRegistration(typeof(ISettingManager), ServiceReuse.Singleton)]
public sealed class SettingManager : ISettingManager
{
    /// <summary>
    /// Supplies the fingerprint appended to keys, so the same key resolves to a separate stored
    /// record on each machine.
    /// </summary>
    private readonly IComputerIdAssistant _computerIdAssistant;
    private readonly IRepositoryManager _repositoryManager;

    public SettingManager(
        IRepositoryManager repositoryManager,
        IComputerIdAssistant computerIdAssistant)
    {
        _repositoryManager = repositoryManager;
        _computerIdAssistant = computerIdAssistant;
    }

    #region FUNCTIONS
    /// <summary>
    /// Loads computer specific setting
    /// </summary>
	public T LoadComputerSpecificSetting<T>(string key) where T : class
	{
        // For example, key "Theme" with fingerprint "ABC" becomes "Theme_ABC".
        var computerSpecificKey = $"{key}_{_computerIdAssistant.GetFingerprint}";
        return LoadSettings<T>(computerSpecificKey);
    }

    /// <summary>
    /// Loads computer specific setting async
    /// </summary>
    public async Task<T> LoadComputerSpecificSettingAsync<T>(string key) where T : class
    {
        var computerSpecificKey = $"{key}_{_computerIdAssistant.GetFingerprint}";
        return await LoadSettingsAsync<T>(computerSpecificKey).ConfigureAwait(false);
    }
    /// <summary>
    /// Loads settings
    /// </summary>
    public T LoadSettings<T>(string key) where T : class
    {
        var repo = _repositoryManager.RetrieveRepository<ISettingRepository, DomainSettingModel>();
        var data = repo.GetByKey(key);
        // If no record matches the key, this returns null despite the non-nullable return type;
        // the null-forgiving operator only silences the compiler warning.
        return data?.GetValue<T>()!;
    }

    /// <summary>
    /// Loads settings async
    /// </summary>
    public async Task<T> LoadSettingsAsync<T>(string key) where T : class
    {
        var repo = _repositoryManager.RetrieveRepository<ISettingRepository, DomainSettingModel>();
        var data = await repo.GetByKeyAsync(key).ConfigureAwait(false);
        return data?.GetValue<T>()!;
    }

    /// <summary>
    /// Saves computer specific setting
    /// </summary>
    public async Task<bool> SaveComputerSpecificSettingAsync(DomainSettingModel model)
    {
        // This rewrites the Key on the caller's model object, so after the call the caller sees
        // the suffixed key.
        model.Key = $"{model.Key}_{_computerIdAssistant.GetFingerprint}";
        return await SaveSettingsAsync(model).ConfigureAwait(false);
    }

    /// <summary>
    /// Saves settings
    /// </summary>
    public async Task<bool> SaveSettingsAsync(DomainSettingModel model)
    {
        var repo = _repositoryManager.RetrieveRepository<ISettingRepository, DomainSettingModel>();
        // The returned bool is the repository's add-or-update result, passed through unchanged.
        return await repo.AddOrUpdateAsync(model);
    }
    #endregion FUNCTIONS
}
