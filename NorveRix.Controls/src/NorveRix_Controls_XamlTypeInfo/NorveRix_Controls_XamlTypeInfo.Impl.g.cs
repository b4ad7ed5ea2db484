#pragma warning disable 0169 // remove unused field warning

using global::Microsoft.UI.Xaml;
using global::Microsoft.UI.Xaml.Controls;
using global::Microsoft.UI.Xaml.Markup;
using global::Microsoft.UI.Xaml.Media;
using global::Microsoft.UI.Xaml.Media.Animation;
using global::Microsoft.UI.Xaml.Media.Media3D;
using global::Windows.UI.Xaml.Interop;

namespace NorveRix.Controls.NorveRix_Controls_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_109_AnidbDetails_AnidbFileDetails(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails)instance;
            return that.AnidbFileDetails;

        }
        private object get_110_AnidbDetails_EnableHyperLink(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails)instance;
            return that.EnableHyperLink;

        }
        private object get_111_FileDetails_FileAddPayload(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails)instance;
            return that.FileAddPayload;

        }
        private object get_112_FileDetails_FingerprintPayload(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails)instance;
            return that.FingerprintPayload;

        }
        private object get_113_ProviderDetails_EnableHyperLink(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails)instance;
            return that.EnableHyperLink;

        }
        private object get_114_ProviderDetails_ProviderAnimeDetails(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails)instance;
            return that.ProviderAnimeDetails;

        }
        private object get_115_ProviderDetails_ProviderEpisode(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails)instance;
            return that.ProviderEpisode;

        }
        private object get_116_TargetDetails_Target(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.TargetDetails)instance;
            return that.Target;

        }
        private object get_117_FileImportLog_SelectedTicket(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.FileImportLog)instance;
            return that.SelectedTicket;

        }
        private object get_118_TooltipGroupBox_Header(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.TooltipGroupBox)instance;
            return that.Header;

        }
        private void set_118_TooltipGroupBox_Header(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.SharedControls.TooltipGroupBox)instance;
            that.Header = typedValue;
        }
        private object get_119_TooltipGroupBox_ToolTipBody(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.TooltipGroupBox)instance;
            return that.ToolTipBody;

        }
        private void set_119_TooltipGroupBox_ToolTipBody(object instance, object Value)
        {
            var typedValue = (global::Microsoft.UI.Xaml.Controls.Grid)Value;
            var that = (global::NorveRix.Controls.SharedControls.TooltipGroupBox)instance;
            that.ToolTipBody = typedValue;
        }
        private object get_120_ImportTicketViewer_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewer)instance;
            return that.Context;

        }
        private object get_121_RootManagement_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.Roots.RootManagement)instance;
            return that.Context;

        }
        private object get_122_ImageIcon_Source(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ImageIcon)instance;
            return that.Source;

        }
        private void set_122_ImageIcon_Source(object instance, object Value)
        {
            var typedValue = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.ImageIcon)instance;
            that.Source = typedValue;
        }
        private object get_123_TokenMonitor_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.Tokens.TokenMonitor)instance;
            return that.Context;

        }
        private object get_124_UserFiles_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsFiles.UserFiles.UserFiles)instance;
            return that.Context;

        }
        private object get_125_SplitButton_Flyout(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            return that.Flyout;

        }
        private void set_125_SplitButton_Flyout(object instance, object Value)
        {
            var typedValue = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            that.Flyout = typedValue;
        }
        private object get_126_SplitButton_Command(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            return that.Command;

        }
        private void set_126_SplitButton_Command(object instance, object Value)
        {
            var typedValue = (global::System.Windows.Input.ICommand)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            that.Command = typedValue;
        }
        private object get_127_SplitButton_CommandParameter(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            return that.CommandParameter;

        }
        private void set_127_SplitButton_CommandParameter(object instance, object Value)
        {
            var typedValue = Value;
            var that = (global::Microsoft.UI.Xaml.Controls.SplitButton)instance;
            that.CommandParameter = typedValue;
        }
        private object get_128_MediaPlayerControl_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControl)instance;
            return that.Context;

        }
        private object get_129_Playlist_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.ControlsMediaPlayback.Playlist)instance;
            return that.Context;

        }
        private object get_130_ProgressRing_IsIndeterminate(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.IsIndeterminate;

        }
        private void set_130_ProgressRing_IsIndeterminate(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.IsIndeterminate = typedValue;
        }
        private object get_131_ProgressRing_Value(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.Value;

        }
        private void set_131_ProgressRing_Value(object instance, object Value)
        {
            var typedValue = (global::System.Double)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.Value = typedValue;
        }
        private object get_132_ProgressRing_IsActive(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.IsActive;

        }
        private void set_132_ProgressRing_IsActive(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.IsActive = typedValue;
        }
        private object get_133_ProgressRing_Maximum(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.Maximum;

        }
        private void set_133_ProgressRing_Maximum(object instance, object Value)
        {
            var typedValue = (global::System.Double)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.Maximum = typedValue;
        }
        private object get_134_ProgressRing_Minimum(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.Minimum;

        }
        private void set_134_ProgressRing_Minimum(object instance, object Value)
        {
            var typedValue = (global::System.Double)Value;
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            that.Minimum = typedValue;
        }
        private object get_135_ProgressRing_TemplateSettings(object instance) 
        {
            var that = (global::Microsoft.UI.Xaml.Controls.ProgressRing)instance;
            return that.TemplateSettings;

        }
        private object get_136_SearchBox_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.AnimeSearch.SearchBox)instance;
            return that.Context;

        }
        private object get_137_SearchResults_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.AnimeSearch.SearchResults)instance;
            return that.Context;

        }
        private object get_138_SettingBlock_HeadingText(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.SettingBlock)instance;
            return that.HeadingText;

        }
        private void set_138_SettingBlock_HeadingText(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.SharedControls.SettingBlock)instance;
            that.HeadingText = typedValue;
        }
        private object get_139_SettingBlock_DetailText(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.SettingBlock)instance;
            return that.DetailText;

        }
        private void set_139_SettingBlock_DetailText(object instance, object Value)
        {
            var typedValue = (global::Microsoft.UI.Xaml.UIElement)Value;
            var that = (global::NorveRix.Controls.SharedControls.SettingBlock)instance;
            that.DetailText = typedValue;
        }
        private object get_140_SettingBlock_SettingControls(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.SettingBlock)instance;
            return that.SettingControls;

        }
        private void set_140_SettingBlock_SettingControls(object instance, object Value)
        {
            var typedValue = (global::Microsoft.UI.Xaml.Controls.Grid)Value;
            var that = (global::NorveRix.Controls.SharedControls.SettingBlock)instance;
            that.SettingControls = typedValue;
        }
        private object get_141_AnidbCredentials_AddToList(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.AddToList;

        }
        private void set_141_AnidbCredentials_AddToList(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.AddToList = typedValue;
        }
        private object get_142_AnidbCredentials_ConfigurationChanged(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.ConfigurationChanged;

        }
        private void set_142_AnidbCredentials_ConfigurationChanged(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.ConfigurationChanged = typedValue;
        }
        private object get_143_AnidbCredentials_CredentialsProvided(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.CredentialsProvided;

        }
        private object get_144_AnidbCredentials_LoginEnabled(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.LoginEnabled;

        }
        private void set_144_AnidbCredentials_LoginEnabled(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.LoginEnabled = typedValue;
        }
        private object get_145_AnidbCredentials_ObscuredPassword(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.ObscuredPassword;

        }
        private void set_145_AnidbCredentials_ObscuredPassword(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.ObscuredPassword = typedValue;
        }
        private object get_146_AnidbCredentials_ShowInputBoxes(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.ShowInputBoxes;

        }
        private object get_147_AnidbCredentials_ShowSettings(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.ShowSettings;

        }
        private object get_148_AnidbCredentials_SyncFiles(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.SyncFiles;

        }
        private void set_148_AnidbCredentials_SyncFiles(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.SyncFiles = typedValue;
        }
        private object get_149_AnidbCredentials_UdpAssistant(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.UdpAssistant;

        }
        private void set_149_AnidbCredentials_UdpAssistant(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.UdpAssistant = typedValue;
        }
        private object get_150_AnidbCredentials_Username(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            return that.Username;

        }
        private void set_150_AnidbCredentials_Username(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)instance;
            that.Username = typedValue;
        }
        private object get_151_AnidbUdpCredentials_GenerateAvDump(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            return that.GenerateAvDump;

        }
        private void set_151_AnidbUdpCredentials_GenerateAvDump(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            that.GenerateAvDump = typedValue;
        }
        private object get_152_AnidbUdpCredentials_InputEnabled(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            return that.InputEnabled;

        }
        private void set_152_AnidbUdpCredentials_InputEnabled(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            that.InputEnabled = typedValue;
        }
        private object get_153_AnidbUdpCredentials_ObscuredPassword(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            return that.ObscuredPassword;

        }
        private void set_153_AnidbUdpCredentials_ObscuredPassword(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            that.ObscuredPassword = typedValue;
        }
        private object get_154_AnidbUdpCredentials_SaveEnabled(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            return that.SaveEnabled;

        }
        private void set_154_AnidbUdpCredentials_SaveEnabled(object instance, object Value)
        {
            var typedValue = (global::System.Boolean)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            that.SaveEnabled = typedValue;
        }
        private object get_155_AnidbUdpCredentials_UdpAssistant(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            return that.UdpAssistant;

        }
        private void set_155_AnidbUdpCredentials_UdpAssistant(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            that.UdpAssistant = typedValue;
        }
        private object get_156_AnidbUdpCredentials_Username(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            return that.Username;

        }
        private void set_156_AnidbUdpCredentials_Username(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)instance;
            that.Username = typedValue;
        }
        private object get_157_SettingHeader_HeaderIcon(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.SettingHeader)instance;
            return that.HeaderIcon;

        }
        private void set_157_SettingHeader_HeaderIcon(object instance, object Value)
        {
            var typedValue = (global::Microsoft.UI.Xaml.Controls.Symbol)Value;
            var that = (global::NorveRix.Controls.SharedControls.SettingHeader)instance;
            that.HeaderIcon = typedValue;
        }
        private object get_158_SettingHeader_HeaderText(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.SettingHeader)instance;
            return that.HeaderText;

        }
        private void set_158_SettingHeader_HeaderText(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.SharedControls.SettingHeader)instance;
            that.HeaderText = typedValue;
        }
        private object get_159_MisakaNetwork_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetwork)instance;
            return that.Context;

        }
        private void set_159_MisakaNetwork_Context(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Management.Interfaces.Managers.IXeTokenManager)Value;
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetwork)instance;
            that.Context = typedValue;
        }
        private object get_160_MisakaNetworkAuthentication_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.Context;

        }
        private object get_161_MisakaNetworkAuthentication_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.ControlIndex;

        }
        private object get_162_MisakaNetworkAuthentication_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.ControlTitle;

        }
        private object get_163_MisakaNetworkAuthentication_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.NavigationEntryIndex;

        }
        private object get_164_MisakaNetworkAuthentication_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.NavigationEntryTitle;

        }
        private object get_165_MisakaNetworkAuthentication_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.NavigationGlyph;

        }
        private object get_166_MisakaNetworkAuthentication_UdpAssistant(object instance) 
        {
            var that = (global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)instance;
            return that.UdpAssistant;

        }
        private object get_167_CacheStatistics_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.CacheStatistics.CacheStatistics)instance;
            return that.ControlIndex;

        }
        private object get_168_CacheStatistics_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.CacheStatistics.CacheStatistics)instance;
            return that.ControlTitle;

        }
        private object get_169_CacheStatistics_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.CacheStatistics.CacheStatistics)instance;
            return that.NavigationEntryIndex;

        }
        private object get_170_CacheStatistics_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.CacheStatistics.CacheStatistics)instance;
            return that.NavigationEntryTitle;

        }
        private object get_171_CacheStatistics_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.CacheStatistics.CacheStatistics)instance;
            return that.NavigationGlyph;

        }
        private object get_172_ProviderSettings_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.GeneralSettings.ProviderSettings)instance;
            return that.Context;

        }
        private object get_173_ProviderSettings_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.GeneralSettings.ProviderSettings)instance;
            return that.ControlIndex;

        }
        private object get_174_ProviderSettings_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.GeneralSettings.ProviderSettings)instance;
            return that.ControlTitle;

        }
        private object get_175_ProviderSettings_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.GeneralSettings.ProviderSettings)instance;
            return that.NavigationEntryIndex;

        }
        private object get_176_ProviderSettings_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.GeneralSettings.ProviderSettings)instance;
            return that.NavigationEntryTitle;

        }
        private object get_177_ProviderSettings_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.GeneralSettings.ProviderSettings)instance;
            return that.NavigationGlyph;

        }
        private object get_178_ImageStorageStatistics_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)instance;
            return that.ControlIndex;

        }
        private object get_179_ImageStorageStatistics_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)instance;
            return that.ControlTitle;

        }
        private object get_180_ImageStorageStatistics_ImageManager(object instance) 
        {
            var that = (global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)instance;
            return that.ImageManager;

        }
        private object get_181_ImageStorageStatistics_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)instance;
            return that.NavigationEntryIndex;

        }
        private object get_182_ImageStorageStatistics_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)instance;
            return that.NavigationEntryTitle;

        }
        private object get_183_ImageStorageStatistics_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)instance;
            return that.NavigationGlyph;

        }
        private object get_184_IndexSettings_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.IndexSettings.IndexSettings)instance;
            return that.ControlIndex;

        }
        private object get_185_IndexSettings_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.IndexSettings.IndexSettings)instance;
            return that.ControlTitle;

        }
        private object get_186_IndexSettings_IndexManagers(object instance) 
        {
            var that = (global::NorveRix.Controls.IndexSettings.IndexSettings)instance;
            return that.IndexManagers;

        }
        private object get_187_IIndexManager_BackgroundProcessing(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.BackgroundProcessing;

        }
        private object get_188_IIndexManager_CanOptimize(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.CanOptimize;

        }
        private object get_189_IIndexManager_CanRebuild(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.CanRebuild;

        }
        private object get_190_IIndexManager_DataType(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.DataType;

        }
        private object get_191_IIndexManager_IndexDescription(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.IndexDescription;

        }
        private object get_192_IIndexManager_IndexName(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.IndexName;

        }
        private object get_193_IIndexManager_ItemsAddedSinceLastOptimization(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.ItemsAddedSinceLastOptimization;

        }
        private object get_194_IIndexManager_LastAddedEntry(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastAddedEntry;

        }
        private object get_195_IIndexManager_LastIndexOptimization(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastIndexOptimization;

        }
        private object get_196_IIndexManager_LastItemAddedDate(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastItemAddedDate;

        }
        private object get_197_IIndexManager_LastOptimizationDuration(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastOptimizationDuration;

        }
        private object get_198_IIndexManager_LastRebuild(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastRebuild;

        }
        private object get_199_IIndexManager_LastRebuildDuration(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastRebuildDuration;

        }
        private object get_200_IIndexManager_LastSearch(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastSearch;

        }
        private object get_201_IIndexManager_LastSearchDuration(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastSearchDuration;

        }
        private object get_202_IIndexManager_LastSearchResults(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.LastSearchResults;

        }
        private object get_203_IIndexManager_Provider(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.Provider;

        }
        private object get_204_IIndexManager_Status(object instance) 
        {
            var that = (global::NorveRix.Management.Interfaces.Managers.IIndexManager)instance;
            return that.Status;

        }
        private object get_205_IndexSettings_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.IndexSettings.IndexSettings)instance;
            return that.NavigationEntryIndex;

        }
        private object get_206_IndexSettings_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.IndexSettings.IndexSettings)instance;
            return that.NavigationEntryTitle;

        }
        private object get_207_IndexSettings_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.IndexSettings.IndexSettings)instance;
            return that.NavigationGlyph;

        }
        private object get_208_JsonSettings_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.Context;

        }
        private object get_209_JsonSettings_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.ControlIndex;

        }
        private object get_210_JsonSettings_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.ControlTitle;

        }
        private object get_211_JsonSettings_LogLevels(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.LogLevels;

        }
        private object get_212_JsonSettings_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.NavigationEntryIndex;

        }
        private object get_213_JsonSettings_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.NavigationEntryTitle;

        }
        private object get_214_JsonSettings_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.JsonSettings.JsonSettings)instance;
            return that.NavigationGlyph;

        }
        private object get_215_HistoryMaintenance_HistoryContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.HistoryMaintenance)instance;
            return that.HistoryContext;

        }
        private void set_215_HistoryMaintenance_HistoryContext(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Controls.Maintenance.HistoryMaintenanceContext)Value;
            var that = (global::NorveRix.Controls.Maintenance.HistoryMaintenance)instance;
            that.HistoryContext = typedValue;
        }
        private object get_216_LayoutMaintenance_LayoutContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.LayoutMaintenance)instance;
            return that.LayoutContext;

        }
        private void set_216_LayoutMaintenance_LayoutContext(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Controls.Maintenance.LayoutMaintenanceContext)Value;
            var that = (global::NorveRix.Controls.Maintenance.LayoutMaintenance)instance;
            that.LayoutContext = typedValue;
        }
        private object get_217_UserDataMaintenance_UserDataContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.UserDataMaintenance)instance;
            return that.UserDataContext;

        }
        private void set_217_UserDataMaintenance_UserDataContext(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Controls.Maintenance.UserDataMaintenanceContext)Value;
            var that = (global::NorveRix.Controls.Maintenance.UserDataMaintenance)instance;
            that.UserDataContext = typedValue;
        }
        private object get_218_QueueMigration_QueueMigrationContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.QueueMigration)instance;
            return that.QueueMigrationContext;

        }
        private void set_218_QueueMigration_QueueMigrationContext(object instance, object Value)
        {
            var typedValue = (global::NorveRix.Controls.Maintenance.QueueMigrationContext)Value;
            var that = (global::NorveRix.Controls.Maintenance.QueueMigration)instance;
            that.QueueMigrationContext = typedValue;
        }
        private object get_219_MaintenanceSettings_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.ControlIndex;

        }
        private object get_220_MaintenanceSettings_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.ControlTitle;

        }
        private object get_221_MaintenanceSettings_HistoryMaintenanceContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.HistoryMaintenanceContext;

        }
        private object get_222_MaintenanceSettings_LayoutMaintenanceContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.LayoutMaintenanceContext;

        }
        private object get_223_MaintenanceSettings_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.NavigationEntryIndex;

        }
        private object get_224_MaintenanceSettings_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.NavigationEntryTitle;

        }
        private object get_225_MaintenanceSettings_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.NavigationGlyph;

        }
        private object get_226_MaintenanceSettings_QueueMigrationContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.QueueMigrationContext;

        }
        private object get_227_MaintenanceSettings_UserDataMaintenanceContext(object instance) 
        {
            var that = (global::NorveRix.Controls.Maintenance.MaintenanceSettings)instance;
            return that.UserDataMaintenanceContext;

        }
        private object get_228_MediaPlaybackSettings_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)instance;
            return that.Context;

        }
        private object get_229_MediaPlaybackSettings_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)instance;
            return that.ControlIndex;

        }
        private object get_230_MediaPlaybackSettings_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)instance;
            return that.ControlTitle;

        }
        private object get_231_MediaPlaybackSettings_NavigationEntryIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)instance;
            return that.NavigationEntryIndex;

        }
        private object get_232_MediaPlaybackSettings_NavigationEntryTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)instance;
            return that.NavigationEntryTitle;

        }
        private object get_233_MediaPlaybackSettings_NavigationGlyph(object instance) 
        {
            var that = (global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)instance;
            return that.NavigationGlyph;

        }
        private object get_234_PerformanceBlock_DetailText(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.PerformanceBlock)instance;
            return that.DetailText;

        }
        private void set_234_PerformanceBlock_DetailText(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.SharedControls.PerformanceBlock)instance;
            that.DetailText = typedValue;
        }
        private object get_235_PerformanceBlock_HeaderText(object instance) 
        {
            var that = (global::NorveRix.Controls.SharedControls.PerformanceBlock)instance;
            return that.HeaderText;

        }
        private void set_235_PerformanceBlock_HeaderText(object instance, object Value)
        {
            var typedValue = (global::System.String)Value;
            var that = (global::NorveRix.Controls.SharedControls.PerformanceBlock)instance;
            that.HeaderText = typedValue;
        }
        private object get_236_PerformanceSettings_Context(object instance) 
        {
            var that = (global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)instance;
            return that.Context;

        }
        private object get_237_PerformanceSettings_ControlIndex(object instance) 
        {
            var that = (global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)instance;
            return that.ControlIndex;

        }
        private object get_238_PerformanceSettings_ControlTitle(object instance) 
        {
            var that = (global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)instance;
            return that.ControlTitle;

        }
    }
}

#pragma warning restore 0169
