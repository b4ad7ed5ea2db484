/*
 * Authentication settings control for the setting pane: it builds its XAML view and exposes the
 * two injected services as read-only properties, assigned once in the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.AuthenticationSettings;

[ExcludeFromCodeCoverage]
public sealed partial class MisakaNetworkAuthentication : VaraniumSharp.WinUI.Interfaces.SettingPane.ISettingControl
{
    public MisakaNetworkAuthentication(IXeTokenManager tokenManager, IAnidbUdpAssistant udpAssistant)
    {
        // This runs before the properties are assigned, so both are still null while the view is
        // being built.
        InitializeComponent();
        Context = tokenManager;
        UdpAssistant = udpAssistant;
    }


    /// <summary>
    /// Fixed values reported through ISettingControl.
    /// </summary>
    public int ControlIndex => 0;
    public string ControlTitle => "Authentication";
    public int NavigationEntryIndex => 1;
    public string NavigationEntryTitle => ConfigurationCategories.Authentication;
    public Symbol NavigationGlyph => Symbol.Account;

    public IXeTokenManager Context { get; }
    public IAnidbUdpAssistant UdpAssistant { get; }
}
