/*
 * Backs the performance settings page by reading the stored performance level and efficient import
 * flag into bindable properties and writing them back through the setting manager. Every set of
 * EfficientImport saves. A level change saves only when SelectionChangedAsync finds that
 * SelectedEntry differs from the stored level. Saving copies both values into the shared
 * PerformanceOptions instance and persists it under its setting name. The four description texts
 * combine a summary with per-level details built once per instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.SettingPersistence;
using NorveRix.Settings.Enumerations;
using NorveRix.Settings.ExtensionMethods;
using NorveRix.Settings.Performance;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.PerformanceSettings;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(PerformanceSettingsContext))]
public class PerformanceSettingsContext
{
	# region Fields

	private readonly PerformanceOptions _performanceOptions;
	private readonly ISettingManager _settingManager;
	private bool _efficientImport;

	# endregion

	# region Constructors

	public PerformanceSettingsContext(PerformanceOptions performanceOptions, ISettingManager settingManager)
	{
		_performanceOptions = performanceOptions;
		_settingManager = settingManager;

		SelectedEntry = (int)_performanceOptions.PerformanceLevel;
		// This goes through the EfficientImport setter, so constructing the context also starts a
		// save of the current values.
		EfficientImport = _performanceOptions.UseEfficientImport;
	}

	# endregion

	# region Properties

	public bool EfficientImport
	{
		get => _efficientImport;
		set
		{
			_efficientImport = value;
			// The save task is started but not awaited, and it runs even when the value is
			// unchanged.
			SavePerformanceLevelAsync().ConfigureAwait(false);
		}
	}

	public string ExtremeSettingText { get; } = $"Utilize all available CPU cores and as much resources as needed to provide the best experience.\r\n\r\n{GetLevelDetails(PerformanceLevels.Extreme)}";
	public string HighSettingText { get; } = $"Utilized half of the available CPU cores and drastically more resources to ensure good performance.\r\n\r\n{GetLevelDetails(PerformanceLevels.High)}";

	/// <summary>
	/// Provides the information shown for the low performance setting option, outlining threading, cache eviction, batching, and history behavior.
	/// </summary>
	public string LowSettingText { get; } = $"Lowest performance mode aimed to match MIMETO-NG while using the least amount of resources possible.\r\n\r\n{GetLevelDetails(PerformanceLevels.Low)}";

	public string MidSettingText { get; } = $"Slightly higher performance while still using as few resources as possible.\r\n\r\n\r\n{GetLevelDetails(PerformanceLevels.Medium)}";
	/// <summary>
	/// Holds the selected list index, which is cast directly to PerformanceLevels when saving, so
	/// the list order must match the enum's values.
	/// </summary>
	public int SelectedEntry { get; set; }
	# endregion

	# region Methods

	public async Task SelectionChangedAsync()
	{
		// Saves only when the selection differs from the stored level, so reselecting the current
		// level writes nothing.
		if (SelectedEntry != (int)_performanceOptions.PerformanceLevel)
		{
			await SavePerformanceLevelAsync().ConfigureAwait(false);
		}
	}

	/// <summary>
	/// Compares the enum's underlying values: levels at or below Medium give "No" and higher ones
	/// give "Yes".
	/// </summary>
	private static string GetBatchRebuildString(PerformanceLevels level) => level <= PerformanceLevels.Medium ? "No" : "Yes";

	private static string GetLevelDetails(PerformanceLevels level) => $"- TotalItems threads: {level.GetThreadCountsForLevel()}\r\n- Cache eviction checks: {level.GetTimespanForCacheEviction()}\r\n- Batch size: {level.GetBatchSizeForLevel()}\r\n- Focus history: {level.GetMaximumSizeOfFocusHistory()}\r\n- Index batch rebuild: {GetBatchRebuildString(level)}";

	private async Task SavePerformanceLevelAsync()
	{
		_performanceOptions.UseEfficientImport = _efficientImport;
		// The injected options object is changed in place, so other holders of it see the new
		// values before the save completes.
		_performanceOptions.PerformanceLevel = (PerformanceLevels)SelectedEntry;

		// The settings are wrapped in a model keyed by the options' setting name, so the saved
		// entry replaces the stored performance settings.
		var model = new DomainSettingModel(PerformanceOptions.SettingName);
		model.SetValue(_performanceOptions);

		await _settingManager.SaveSettingsAsync(model).ConfigureAwait(false);
	}

	# endregion
}
