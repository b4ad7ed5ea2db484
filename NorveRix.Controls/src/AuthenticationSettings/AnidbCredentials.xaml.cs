using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.AuthenticationSettings;

/// <summary>
/// The AniDB account: asks for the username and password until they are stored, then shows the
/// list options that go with the account.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class AnidbCredentials : UserControl, INotifyPropertyChanged
{
    public AnidbCredentials()
    {
        InitializeComponent();
        Username = string.Empty;
        ObscuredPassword = string.Empty;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool AddToList
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            ConfigurationChanged = true;
        }
    }

    /// <summary>
    /// Set when a list option changed and is not saved yet.
    /// </summary>
    public bool ConfigurationChanged { get; set; }

    public bool CredentialsProvided { get; private set; }

    /// <summary>
    /// The credentials can be stored once both a username and a password are filled in.
    /// </summary>
    public bool LoginEnabled { get; set; }

    /// <summary>
    /// The password as typed; the stored one is encrypted and never shown.
    /// </summary>
    public string ObscuredPassword
    {
        get;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal)) return;
            field = value;
            LoginEnabled = !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(value);
        }
    }

    public bool ShowInputBoxes => !CredentialsProvided;

    public bool ShowSettings => CredentialsProvided;

    public bool SyncFiles
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            ConfigurationChanged = true;
        }
    }

    /// <summary>
    /// Set through x:Bind once the page loads; the stored options are read then.
    /// </summary>
    public IAnidbUdpAssistant? UdpAssistant
    {
        get;
        set
        {
            field = value;
            if (value is null) return;

            var options = value.GetAnidbOptions();
            Username = options.Username;
            AddToList = options.AddToList;
            SyncFiles = options.SyncFiles;
            CredentialsProvided = options.CredentialsProvided;
            ConfigurationChanged = false;
        }
    }

    public string Username
    {
        get;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal)) return;
            field = value;
            LoginEnabled = !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(ObscuredPassword);
        }
    }

    /// <summary>
    /// Shows the input boxes again; the stored credentials stay until new ones are saved.
    /// </summary>
    public void ChangeCredentials()
    {
        CredentialsProvided = false;
    }

    public async Task SaveConfigurationAsync()
    {
        if (UdpAssistant is null) return;

        await UdpAssistant.SaveConfigurationAsync(AddToList, SyncFiles);
        ConfigurationChanged = false;
    }

    public async Task SaveCredentialsAsync()
    {
        if (UdpAssistant is null) return;

        LoginEnabled = false;
        await UdpAssistant.SetupCredentialsAsync(Username, ObscuredPassword);
        ObscuredPassword = string.Empty;
        CredentialsProvided = UdpAssistant.GetAnidbOptions().CredentialsProvided;
    }
}
