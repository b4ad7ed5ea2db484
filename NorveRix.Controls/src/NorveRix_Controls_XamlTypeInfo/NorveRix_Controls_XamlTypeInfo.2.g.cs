#pragma warning disable 0219

namespace NorveRix.Controls.NorveRix_Controls_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private void StaticInitializer_111_SkipRenameButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.SkipRenameButton).TypeHandle);
        }

        private void StaticInitializer_112_GeneralErrorHandler()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.GeneralErrorHandler).TypeHandle);
        }

        private void StaticInitializer_114_Array()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Array).TypeHandle);
        }

        private void StaticInitializer_115_IErrorHandlerButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Interfaces.Files.IErrorHandlerButton).TypeHandle);
        }

        private void StaticInitializer_116_ImportDetailsBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase).TypeHandle);
        }

        private void StaticInitializer_117_ProcessingTicket()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.FileProcessing.ProcessingTicket).TypeHandle);
        }

        private void StaticInitializer_118_AnidbDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails).TypeHandle);
        }

        private void StaticInitializer_119_AnidbImportFileDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.FileProcessing.Payloads.Components.AnidbImportFileDetails).TypeHandle);
        }

        private void StaticInitializer_120_FileDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails).TypeHandle);
        }

        private void StaticInitializer_121_IFileAddPayload()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.Interfaces.IFileAddPayload).TypeHandle);
        }

        private void StaticInitializer_122_IFingerprintPayload()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.Interfaces.IFingerprintPayload).TypeHandle);
        }

        private void StaticInitializer_123_ProcessingDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProcessingDetails).TypeHandle);
        }

        private void StaticInitializer_124_ProviderDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails).TypeHandle);
        }

        private void StaticInitializer_125_ProviderAnimeDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.FileProcessing.Payloads.Components.ProviderAnimeDetails).TypeHandle);
        }

        private void StaticInitializer_126_Nullable()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Nullable<int>).TypeHandle);
        }

        private void StaticInitializer_127_SourceDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.SourceDetails).TypeHandle);
        }

        private void StaticInitializer_128_TargetDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.TargetDetails).TypeHandle);
        }

        private void StaticInitializer_129_TargetDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.FileProcessing.Payloads.Components.TargetDetails).TypeHandle);
        }

        private void StaticInitializer_130_FileImportLog()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.FileImportLog).TypeHandle);
        }

        private void StaticInitializer_131_TooltipGroupBox()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.TooltipGroupBox).TypeHandle);
        }

        private void StaticInitializer_132_ImportFlowResourceDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ImportFlowResourceDictionary).TypeHandle);
        }

        private void MapAdd_132_ImportFlowResourceDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_133_ImportTicketViewer()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewer).TypeHandle);
        }

        private void StaticInitializer_134_ImportTicketViewerContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewerContext).TypeHandle);
        }

        private void StaticInitializer_135_RootManagement()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Roots.RootManagement).TypeHandle);
        }

        private void StaticInitializer_136_RootManagementContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Roots.RootManagementContext).TypeHandle);
        }

        private void StaticInitializer_137_ImageIcon()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ImageIcon).TypeHandle);
        }

        private void StaticInitializer_139_RootTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Roots.RootTemplateDictionary).TypeHandle);
        }

        private void MapAdd_101_DriveTemplateDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void MapAdd_100_BlacklistResourceDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void MapAdd_95_BlacklistItemResourceDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void MapAdd_37_MappingResourceDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void MapAdd_40_QueueDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_140_TokenMonitor()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Tokens.TokenMonitor).TypeHandle);
        }

        private void StaticInitializer_141_TokenMonitorContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Tokens.TokenMonitorContext).TypeHandle);
        }

        private void StaticInitializer_142_TokenMonitorDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Tokens.TokenMonitorDictionary).TypeHandle);
        }

        private void MapAdd_142_TokenMonitorDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_143_UserFileDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.UserFiles.UserFileDictionary).TypeHandle);
        }

        private void MapAdd_143_UserFileDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_144_UserFiles()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.UserFiles.UserFiles).TypeHandle);
        }

        private void StaticInitializer_145_UserFilesContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.UserFiles.UserFilesContext).TypeHandle);
        }

        private void StaticInitializer_146_SplitButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.SplitButton).TypeHandle);
        }

        private void StaticInitializer_149_ICommand()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Windows.Input.ICommand).TypeHandle);
        }

        private void StaticInitializer_150_MediaPlayerControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControl).TypeHandle);
        }

        private void StaticInitializer_151_MediaPlayerControlContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControlContext).TypeHandle);
        }

        private void StaticInitializer_152_Playlist()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsMediaPlayback.Playlist).TypeHandle);
        }

        private void StaticInitializer_153_PlaylistContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsMediaPlayback.PlaylistContext).TypeHandle);
        }

        private void StaticInitializer_154_ProgressRing()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing).TypeHandle);
        }

        private void StaticInitializer_156_ProgressRingTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings).TypeHandle);
        }

        private void StaticInitializer_157_PlaylistDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsMediaPlayback.PlaylistDictionary).TypeHandle);
        }

        private void MapAdd_157_PlaylistDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_158_SearchBox()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeSearch.SearchBox).TypeHandle);
        }

        private void StaticInitializer_159_ISearchManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Interfaces.Managers.ISearchManager).TypeHandle);
        }

        private void StaticInitializer_160_SearchResults()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeSearch.SearchResults).TypeHandle);
        }

        private void StaticInitializer_161_SearchResultsContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeSearch.SearchResultsContext).TypeHandle);
        }

        private void StaticInitializer_162_SettingBlock()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.SettingBlock).TypeHandle);
        }

        private void StaticInitializer_163_AnidbCredentials()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials).TypeHandle);
        }

        private void StaticInitializer_164_IAnidbUdpAssistant()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant).TypeHandle);
        }

        private void StaticInitializer_165_AnidbUdpCredentials()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials).TypeHandle);
        }

        private void StaticInitializer_166_SettingHeader()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.SettingHeader).TypeHandle);
        }

        private void StaticInitializer_168_MisakaNetwork()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AuthenticationSettings.MisakaNetwork).TypeHandle);
        }

        private void StaticInitializer_169_IXeTokenManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Interfaces.Managers.IXeTokenManager).TypeHandle);
        }

        private void StaticInitializer_170_MisakaNetworkAuthentication()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication).TypeHandle);
        }

        private void StaticInitializer_171_CacheStatistics()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.CacheStatistics.CacheStatistics).TypeHandle);
        }

        private void StaticInitializer_172_CacheTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.CacheStatistics.CacheTemplateDictionary).TypeHandle);
        }

        private void MapAdd_172_CacheTemplateDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_173_ProviderSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.GeneralSettings.ProviderSettings).TypeHandle);
        }

        private void StaticInitializer_174_IProviderManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Settings.Interfaces.Provider.IProviderManager).TypeHandle);
        }

        private void StaticInitializer_175_ImageStatisticsTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ImageStorageStatistics.ImageStatisticsTemplateDictionary).TypeHandle);
        }

        private void StaticInitializer_176_ImageStorageStatistics()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics).TypeHandle);
        }

        private void StaticInitializer_177_IImageManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Interfaces.Managers.IImageManager).TypeHandle);
        }

        private void StaticInitializer_178_IndexSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.IndexSettings.IndexSettings).TypeHandle);
        }

        private void StaticInitializer_179_ObservableCollection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.ObjectModel.ObservableCollection<global::NorveRix.Management.Interfaces.Managers.IIndexManager>).TypeHandle);
        }

        private void StaticInitializer_180_Collection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.ObjectModel.Collection<global::NorveRix.Management.Interfaces.Managers.IIndexManager>).TypeHandle);
        }

        private void StaticInitializer_181_IIndexManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Interfaces.Managers.IIndexManager).TypeHandle);
        }

        private void StaticInitializer_182_DataTypes()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.Enumerations.DataTypes).TypeHandle);
        }

        private void StaticInitializer_184_DateTime()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.DateTime).TypeHandle);
        }

        private void StaticInitializer_185_DataProviders()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Models.Enumerations.DataProviders).TypeHandle);
        }

        private void StaticInitializer_186_IndexStatus()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Managers.Indexing.Base.IndexStatus).TypeHandle);
        }

        private void StaticInitializer_187_IndexTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.IndexSettings.IndexTemplateDictionary).TypeHandle);
        }

        private void StaticInitializer_188_JsonSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.JsonSettings.JsonSettings).TypeHandle);
        }

        private void StaticInitializer_189_JsonSettingsContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.JsonSettings.JsonSettingsContext).TypeHandle);
        }

        private void StaticInitializer_190_ReconfigurableSettingBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.Configuration.ReconfigurableSettingBase).TypeHandle);
        }

        private void StaticInitializer_191_List()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.List<string>).TypeHandle);
        }

        private void StaticInitializer_192_HistoryMaintenance()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.HistoryMaintenance).TypeHandle);
        }

        private void StaticInitializer_193_HistoryMaintenanceContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.HistoryMaintenanceContext).TypeHandle);
        }

        private void StaticInitializer_194_LayoutMaintenance()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.LayoutMaintenance).TypeHandle);
        }

        private void StaticInitializer_195_LayoutMaintenanceContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.LayoutMaintenanceContext).TypeHandle);
        }

        private void StaticInitializer_196_UserDataMaintenance()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.UserDataMaintenance).TypeHandle);
        }

        private void StaticInitializer_197_UserDataMaintenanceContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.UserDataMaintenanceContext).TypeHandle);
        }

        private void StaticInitializer_198_QueueMigration()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.QueueMigration).TypeHandle);
        }

        private void StaticInitializer_199_QueueMigrationContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.QueueMigrationContext).TypeHandle);
        }

        private void StaticInitializer_200_MaintenanceSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Maintenance.MaintenanceSettings).TypeHandle);
        }

        private void StaticInitializer_201_MediaPlaybackSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings).TypeHandle);
        }

        private void StaticInitializer_202_MediaPlaybackSettingsContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettingsContext).TypeHandle);
        }

        private void StaticInitializer_203_PerformanceBlock()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.PerformanceBlock).TypeHandle);
        }

        private void StaticInitializer_204_PerformanceSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.PerformanceSettings.PerformanceSettings).TypeHandle);
        }

        private void StaticInitializer_205_PerformanceSettingsContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.PerformanceSettings.PerformanceSettingsContext).TypeHandle);
        }

        private void StaticInitializer_206_WatchTargetSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.WatchHistory.WatchTargetSettings).TypeHandle);
        }

        private void StaticInitializer_207_WatchSettingContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.WatchHistory.WatchSettingContext).TypeHandle);
        }

        private void StaticInitializer_208_WatchDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.WatchHistory.WatchDetails).TypeHandle);
        }

        private void StaticInitializer_209_WatchSessionDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessionDictionary).TypeHandle);
        }

        private void StaticInitializer_210_WatchSessions()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessions).TypeHandle);
        }

        private void StaticInitializer_211_WatchSessionContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessionContext).TypeHandle);
        }

        private void StaticInitializer_212_HistoryRapidNavigation()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.HistoryRapidNavigation).TypeHandle);
        }

        private void StaticInitializer_213_HistoryNavigationModule()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedContext.HistoryNavigationModule).TypeHandle);
        }

        private void StaticInitializer_214_WeeklyWatchHistory()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistory).TypeHandle);
        }

        private void StaticInitializer_215_WeeklyWatchHistoryContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistoryContext).TypeHandle);
        }

        private void StaticInitializer_216_WeeklyWatchHistoryDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistoryDictionary).TypeHandle);
        }

        private void StaticInitializer_217_RatingControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.RatingControl).TypeHandle);
        }

        private void StaticInitializer_218_RatingItemInfo()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.RatingItemInfo).TypeHandle);
        }

        private void StaticInitializer_219_SortControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.SortModule.SortControl).TypeHandle);
        }

        private void StaticInitializer_220_ShapingControlHelper()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.Shared.ShapingControlHelper.ShapingControlHelper<global::VaraniumSharp.WinUI.SortModule.SortablePropertyModule, global::VaraniumSharp.WinUI.SortModule.SortablePropertyAttribute>).TypeHandle);
        }

        private void StaticInitializer_221_GroupControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.GroupModule.GroupControl).TypeHandle);
        }

        private void StaticInitializer_222_ShapingControlHelper()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.Shared.ShapingControlHelper.ShapingControlHelper<global::VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule, global::VaraniumSharp.WinUI.GroupModule.GroupingPropertyAttribute>).TypeHandle);
        }

        private void StaticInitializer_223_FilterControl()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.FilterModule.FilterControl).TypeHandle);
        }

        private void MapAdd_139_RootTemplateDictionary(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> insertTarget = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var insertKey = key;
            var insertItem = item;

            insertTarget.Add(insertKey, insertItem);
        }

        private void StaticInitializer_224_AnimeTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedDictionaries.AnimeTemplateDictionary).TypeHandle);
        }

        private void StaticInitializer_225_CharacterTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedDictionaries.CharacterTemplateDictionary).TypeHandle);
        }

        private void VectorAdd_67_List(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry> collection = (global::System.Collections.Generic.ICollection<global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry>)instance;
            global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry entry = (global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)item;

            collection.Add(entry);
        }

        private void StaticInitializer_227_SeiyuuTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedDictionaries.SeiyuuTemplateDictionary).TypeHandle);
        }

        private void StaticInitializer_228_TicketTemplate()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedDictionaries.TicketTemplate).TypeHandle);
        }

        private void StaticInitializer_229_TreeViewNode()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode).TypeHandle);
        }

        private void StaticInitializer_230_IList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>).TypeHandle);
        }
    }
}
