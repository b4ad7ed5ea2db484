/*
 * Holds an editable copy of one media player driver configuration for the UI and tracks whether it
 * differs from the values last loaded. Update copies a settings object in and ends by marking the
 * model saved. UpdateStorageModel copies the values back out. Each property setter ignores a value
 * equal to the current one. Otherwise it stores the value and calls SetSaveState(false), which
 * clears IsSaved and raises ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Models.MediaPlayback;
using NorveRix.Settings.MediaPlayback;
using PropertyChanged;

namespace NorveRix.Controls.MediaPlayback;

/// <summary>
/// The PropertyChanged weaver adds change notification to the property setters, so the declared
/// PropertyChanged event is raised without explicit calls here.
/// </summary>
[AddINotifyPropertyChangedInterface]
public sealed class DriverDisplayModel : INotifyPropertyChanged
{
	private string _configurationName;
	private string _executablePath;
	private bool _isDefault;
	private bool _isSaved;
	private int _port;
	private bool _remoteConnection;
	private string _remoteIp;
	private MediaPlayerDriverAttribute? _selectedDriver;

	public DriverDisplayModel()
	{
		// A fresh GUID identifies a new configuration, and Update replaces it with the stored one
		// when loading.
		ConfigurationGuid = Guid.NewGuid();
		_configurationName = string.Empty;
		_executablePath = string.Empty;
		_remoteIp = string.Empty;

		EnableExecutablePath = true;
		EnableDefault = true;
		IsSaved = false;
	}

	/// <summary>
	/// Chaining to this() sets the defaults first, so Update then overwrites them and leaves the
	/// model marked saved.
	/// </summary>
	public DriverDisplayModel(MediaPlayerDriverSettings setting) : this() => Update(setting);

	public event EventHandler? DefaultChanged;
	public event PropertyChangedEventHandler? PropertyChanged;
	public event EventHandler? ValueChanged;
	public Guid ConfigurationGuid { get; private set; }

	public string ConfigurationName
	{
		get => _configurationName;
		set
		{
			if (string.Equals(_configurationName, value, StringComparison.Ordinal)) return;
			_configurationName = value;
			SetSaveState(false);
		}
	}

	public Guid? DriverId { get; private set; }
	public bool EnableDefault { get; private set; }
	public bool EnableExecutablePath { get; private set; }

	public string ExecutablePath
	{
		get => _executablePath;
		set
		{
			if (string.Equals(_executablePath, value, StringComparison.Ordinal)) return;
			_executablePath = value;
			SetSaveState(false);
		}
	}

	public bool IsDefault
	{
		get => _isDefault;
		set
		{
			if (_isDefault == value) return;
			_isDefault = value;
			// EnableDefault stays the inverse of IsDefault, so it is false while this entry is the
			// default.
			EnableDefault = !value;
			DefaultChanged?.Invoke(this, EventArgs.Empty);
			SetSaveState(false);
		}
	}

	public bool IsSaved
	{
		get => _isSaved;
		set
		{
			if (_isSaved == value) return;
			_isSaved = value;
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public int Port
	{
		get => _port;
		set
		{
			if (_port == value) return;
			_port = value;
			SetSaveState(false);
		}
	}

	public bool RemoteConnection
	{
		get => _remoteConnection;
		set
		{
			if (_remoteConnection == value) return;
			_remoteConnection = value;
			// EnableExecutablePath tracks the inverse of this flag, so turning on a remote
			// connection disables the executable path.
			EnableExecutablePath = !value;
			SetSaveState(false);
		}
	}

	public string RemoteIp
	{
		get => _remoteIp;
		set
		{
			if (string.Equals(_remoteIp, value, StringComparison.Ordinal)) return;
			_remoteIp = value;
			SetSaveState(false);
		}
	}

	public MediaPlayerDriverAttribute? SelectedDriver
	{
		get => _selectedDriver;
		set
		{
			// The static Equals handles null on either side, so clearing or first setting a
			// selection does not throw.
			if (Equals(_selectedDriver, value)) return;
			_selectedDriver = value;
			// DriverId follows the selection and becomes null when the selection is cleared.
			DriverId = value?.DriverId;
			SetSaveState(false);
		}
	}

	public void Update(MediaPlayerDriverSettings setting)
	{
		ConfigurationName = setting.ConfigurationName;
		ConfigurationGuid = setting.ConfigurationGuid;
		// DriverId is written directly, so loading leaves SelectedDriver as it was.
		DriverId = setting.DriverId;
		ExecutablePath = setting.ExecutablePath;
		IsDefault = setting.IsDefault;
		Port = setting.Port;
		RemoteConnection = setting.RemoteConnection;
		RemoteIp = setting.RemoteIp;
		// The RemoteConnection setter returns early when the value is unchanged, so this line
		// keeps EnableExecutablePath in step even in that case.
		EnableExecutablePath = !RemoteConnection;
		// Each setter above may have cleared IsSaved, so setting it last marks the freshly loaded
		// values as saved.
		IsSaved = true;
	}

	public void UpdateStorageModel(MediaPlayerDriverSettings settingsToUpdate)
	{
		settingsToUpdate.ConfigurationGuid = ConfigurationGuid;
		settingsToUpdate.ConfigurationName = ConfigurationName;
		settingsToUpdate.DriverId = DriverId;
		settingsToUpdate.ExecutablePath = ExecutablePath;
		settingsToUpdate.IsDefault = IsDefault;
		settingsToUpdate.Port = Port;
		settingsToUpdate.RemoteConnection = RemoteConnection;
		settingsToUpdate.RemoteIp = RemoteIp;
	}

	private void SetSaveState(bool isSaved)
	{
		// When IsSaved actually changes, its setter has already raised ValueChanged, so listeners
		// get the event twice in that case and once when it was already false.
		IsSaved = isSaved;
		ValueChanged?.Invoke(this, EventArgs.Empty);
	}
}
