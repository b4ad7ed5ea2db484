using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.AuthenticationSettings;

/// <summary>
/// The credentials AVDump sends its data with, and whether imported files are dumped at all.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class AnidbUdpCredentials : UserControl, INotifyPropertyChanged
{
    public AnidbUdpCredentials()
    {
        InitializeComponent();
        Username = string.Empty;
        ObscuredPassword = string.Empty;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public bool GenerateAvDump
    {
        get;
        set
        {
            if (field == value) return;
            field = value;
            InputEnabled = value;
            UpdateSaveEnabled();
        }
    }

    /// <summary>
    /// The credentials only matter while AVDump data is generated.
    /// </summary>
    public bool InputEnabled { get; set; }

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
            UpdateSaveEnabled();
        }
    }

    /// <summary>
    /// Turning AVDump off can be saved at once; turning it on needs both credentials, as saving replaces the stored ones.
    /// </summary>
    public bool SaveEnabled { get; set; }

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
            Username = options.AvDumpUsername;
            GenerateAvDump = options.GenerateAvDump;
            SaveEnabled = false;
        }
    }

    public string Username
    {
        get;
        set
        {
            if (string.Equals(field, value, StringComparison.Ordinal)) return;
            field = value;
            UpdateSaveEnabled();
        }
    }

    public async Task SaveAsync()
    {
        if (UdpAssistant is null) return;

        SaveEnabled = false;
        await UdpAssistant.SetupAvDumpCredentialsAsync(Username, ObscuredPassword, GenerateAvDump);
        ObscuredPassword = string.Empty;
        SaveEnabled = false;
    }

    private void UpdateSaveEnabled()
    {
        SaveEnabled = !GenerateAvDump || (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(ObscuredPassword));
    }
}
