/*
 * Counts how often each anime id is added to QuickSelect and keeps those counts as a setting. The
 * counts are loaded on the first add and then kept in memory. Each add raises one count and saves
 * the whole dictionary, all under one semaphore, so parallel adds cannot lose a count.
 */
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.SettingPersistence;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.QuickSelect;

/// <summary>
/// Keeps the QuickSelect list as a setting: each anime id with its weighting, the number of times
/// it was selected.
/// </summary>
[AutomaticContainerRegistration(typeof(IQuickSelectAssistant), ServiceReuse.Singleton)]
public sealed class QuickSelectAssistant : IQuickSelectAssistant
{
    private const string SettingName = "QuickSelect";
    private readonly SemaphoreSlim _listLock = new(1);
    private readonly ISettingManager _settingManager;
    private Dictionary<int, int>? _weightings;

    public QuickSelectAssistant(ISettingManager settingManager)
    {
        _settingManager = settingManager;
    }

    public async Task AddAnimeToQuickSelectAsync(int animeId)
    {
        await _listLock.WaitAsync().ConfigureAwait(false);
        try
        {
            // A missing setting gives an empty list.
            _weightings ??= await _settingManager.LoadSettingsAsync<Dictionary<int, int>>(SettingName)
                                                 .ConfigureAwait(false) ?? [];

            // A new id reads as 0 and is stored as 1. An id already at 2 becomes 3.
            _weightings[animeId] = _weightings.GetValueOrDefault(animeId) + 1;

            var model = new DomainSettingModel(SettingName);
            model.SetValue(_weightings);
            await _settingManager.SaveSettingsAsync(model).ConfigureAwait(false);
        }
        finally
        {
            // Released in finally so a failed load or save does not block every later add.
            _listLock.Release();
        }
    }
}
