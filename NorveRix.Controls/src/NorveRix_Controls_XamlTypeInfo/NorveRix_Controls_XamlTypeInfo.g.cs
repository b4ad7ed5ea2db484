#pragma warning disable 1591

namespace NorveRix.Controls.NorveRix_Controls_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private int LookupTypeIndexByName(string typeName)
        {
            if(_typeNameTable == null) { InitTypeTables(); };
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if (global::System.String.CompareOrdinal(_typeNameTable[i], typeName) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(global::System.Type type)
        {
            if(_typeTable == null) { InitTypeTables(); };
            for (int i=0; i<_typeTable.Length; i++)
            {
                if (type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_8_NetworkConnectionMonitor()
        {
            return new global::NorveRix.Management.Managers.MisakaNetwork.NetworkConnectionMonitor();
        }

        private object Activate_10_InformationLine()
        {
            return new global::NorveRix.Controls.SharedControls.InformationLine();
        }

        private object Activate_22_SortContainer()
        {
            return new global::NorveRix.Controls.SharedControls.SortContainer();
        }

        private object Activate_37_MappingResourceDictionary()
        {
            return new global::NorveRix.Controls.Mapping.MappingResourceDictionary();
        }

        private object Activate_39_GroupBox()
        {
            return new global::NorveRix.Controls.SharedControls.GroupBox();
        }

        private object Activate_40_QueueDictionary()
        {
            return new global::NorveRix.Controls.Queues.QueueDictionary();
        }

        private object Activate_43_AnimatedVisualPlayer()
        {
            return new global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer();
        }

        private object Activate_52_Refresh()
        {
            return new global::AnimatedVisuals.Refresh();
        }

        private object Activate_62_RatingLine()
        {
            return new global::NorveRix.Controls.SharedControls.RatingLine();
        }

        private object Activate_63_ReviewLine()
        {
            return new global::NorveRix.Controls.SharedControls.ReviewLine();
        }

        private object Activate_67_List()
        {
            return new global::System.Collections.Generic.List<global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry>();
        }

        private object Activate_83_ProgressBar()
        {
            return new global::Microsoft.UI.Xaml.Controls.ProgressBar();
        }

        private object Activate_95_BlacklistItemResourceDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItemResourceDictionary();
        }

        private object Activate_100_BlacklistResourceDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.Blacklist.BlacklistResourceDictionary();
        }

        private object Activate_101_DriveTemplateDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.Drives.DriveTemplateDictionary();
        }

        private object Activate_131_TooltipGroupBox()
        {
            return new global::NorveRix.Controls.SharedControls.TooltipGroupBox();
        }

        private object Activate_132_ImportFlowResourceDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.ImportFlow.ImportFlowResourceDictionary();
        }

        private object Activate_137_ImageIcon()
        {
            return new global::Microsoft.UI.Xaml.Controls.ImageIcon();
        }

        private object Activate_139_RootTemplateDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.Roots.RootTemplateDictionary();
        }

        private object Activate_142_TokenMonitorDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.Tokens.TokenMonitorDictionary();
        }

        private object Activate_143_UserFileDictionary()
        {
            return new global::NorveRix.Controls.ControlsFiles.UserFiles.UserFileDictionary();
        }

        private object Activate_146_SplitButton()
        {
            return new global::Microsoft.UI.Xaml.Controls.SplitButton();
        }

        private object Activate_154_ProgressRing()
        {
            return new global::Microsoft.UI.Xaml.Controls.ProgressRing();
        }

        private object Activate_157_PlaylistDictionary()
        {
            return new global::NorveRix.Controls.ControlsMediaPlayback.PlaylistDictionary();
        }

        private object Activate_162_SettingBlock()
        {
            return new global::NorveRix.Controls.SharedControls.SettingBlock();
        }

        private object Activate_163_AnidbCredentials()
        {
            return new global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials();
        }

        private object Activate_165_AnidbUdpCredentials()
        {
            return new global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials();
        }

        private object Activate_166_SettingHeader()
        {
            return new global::NorveRix.Controls.SharedControls.SettingHeader();
        }

        private object Activate_168_MisakaNetwork()
        {
            return new global::NorveRix.Controls.AuthenticationSettings.MisakaNetwork();
        }

        private object Activate_172_CacheTemplateDictionary()
        {
            return new global::NorveRix.Controls.CacheStatistics.CacheTemplateDictionary();
        }

        private object Activate_175_ImageStatisticsTemplateDictionary()
        {
            return new global::NorveRix.Controls.ImageStorageStatistics.ImageStatisticsTemplateDictionary();
        }

        private object Activate_179_ObservableCollection()
        {
            return new global::System.Collections.ObjectModel.ObservableCollection<global::NorveRix.Management.Interfaces.Managers.IIndexManager>();
        }

        private object Activate_180_Collection()
        {
            return new global::System.Collections.ObjectModel.Collection<global::NorveRix.Management.Interfaces.Managers.IIndexManager>();
        }

        private object Activate_187_IndexTemplateDictionary()
        {
            return new global::NorveRix.Controls.IndexSettings.IndexTemplateDictionary();
        }

        private object Activate_191_List()
        {
            return new global::System.Collections.Generic.List<string>();
        }

        private object Activate_192_HistoryMaintenance()
        {
            return new global::NorveRix.Controls.Maintenance.HistoryMaintenance();
        }

        private object Activate_194_LayoutMaintenance()
        {
            return new global::NorveRix.Controls.Maintenance.LayoutMaintenance();
        }

        private object Activate_196_UserDataMaintenance()
        {
            return new global::NorveRix.Controls.Maintenance.UserDataMaintenance();
        }

        private object Activate_198_QueueMigration()
        {
            return new global::NorveRix.Controls.Maintenance.QueueMigration();
        }

        private object Activate_203_PerformanceBlock()
        {
            return new global::NorveRix.Controls.SharedControls.PerformanceBlock();
        }

        private object Activate_206_WatchTargetSettings()
        {
            return new global::NorveRix.Controls.WatchHistory.WatchTargetSettings();
        }

        private object Activate_209_WatchSessionDictionary()
        {
            return new global::NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessionDictionary();
        }

        private object Activate_212_HistoryRapidNavigation()
        {
            return new global::NorveRix.Controls.SharedControls.HistoryRapidNavigation();
        }

        private object Activate_216_WeeklyWatchHistoryDictionary()
        {
            return new global::NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistoryDictionary();
        }

        private object Activate_217_RatingControl()
        {
            return new global::Microsoft.UI.Xaml.Controls.RatingControl();
        }

        private object Activate_218_RatingItemInfo()
        {
            return new global::Microsoft.UI.Xaml.Controls.RatingItemInfo();
        }

        private object Activate_219_SortControl()
        {
            return new global::VaraniumSharp.WinUI.SortModule.SortControl();
        }

        private object Activate_221_GroupControl()
        {
            return new global::VaraniumSharp.WinUI.GroupModule.GroupControl();
        }

        private object Activate_223_FilterControl()
        {
            return new global::VaraniumSharp.WinUI.FilterModule.FilterControl();
        }

        private object Activate_224_AnimeTemplateDictionary()
        {
            return new global::NorveRix.Controls.SharedDictionaries.AnimeTemplateDictionary();
        }

        private object Activate_225_CharacterTemplateDictionary()
        {
            return new global::NorveRix.Controls.SharedDictionaries.CharacterTemplateDictionary();
        }

        private object Activate_227_SeiyuuTemplateDictionary()
        {
            return new global::NorveRix.Controls.SharedDictionaries.SeiyuuTemplateDictionary();
        }

        private object Activate_228_TicketTemplate()
        {
            return new global::NorveRix.Controls.SharedDictionaries.TicketTemplate();
        }

        private object Activate_229_TreeViewNode()
        {
            return new global::Microsoft.UI.Xaml.Controls.TreeViewNode();
        }
        private void StaticInitializer_0_DisplayComponentBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase).TypeHandle);
        }
        private void StaticInitializer_2_Guid()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Guid).TypeHandle);
        }
        private void StaticInitializer_3_ValueType()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.ValueType).TypeHandle);
        }
        private void StaticInitializer_7_NetworkMonitor()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Network.NetworkMonitor).TypeHandle);
        }
        private void StaticInitializer_8_NetworkConnectionMonitor()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Managers.MisakaNetwork.NetworkConnectionMonitor).TypeHandle);
        }
        private void StaticInitializer_9_DisposableDisplayComponentBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase).TypeHandle);
        }
        private void StaticInitializer_10_InformationLine()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.InformationLine).TypeHandle);
        }
        private void StaticInitializer_12_AnimeInformationCard()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeInformation.AnimeInformationCard).TypeHandle);
        }
        private void StaticInitializer_13_AnimeDisplayModelContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedContext.AnimeDisplayModelContext).TypeHandle);
        }
        private void StaticInitializer_14_FullShapingDisplayComponentBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase).TypeHandle);
        }
        private void StaticInitializer_15_FilterablePropertyModule()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.FilterModule.FilterablePropertyModule).TypeHandle);
        }
        private void StaticInitializer_16_ShapingPropertyModuleBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase<global::VaraniumSharp.WinUI.FilterModule.FilterablePropertyAttribute>).TypeHandle);
        }
        private void StaticInitializer_17_GroupingPropertyModule()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule).TypeHandle);
        }
        private void StaticInitializer_18_ShapingPropertyModuleBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase<global::VaraniumSharp.WinUI.GroupModule.GroupingPropertyAttribute>).TypeHandle);
        }
        private void StaticInitializer_19_IShapingContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Interfaces.Context.IShapingContext).TypeHandle);
        }
        private void StaticInitializer_20_SortablePropertyModule()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.SortModule.SortablePropertyModule).TypeHandle);
        }
        private void StaticInitializer_21_ShapingPropertyModuleBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase<global::VaraniumSharp.WinUI.SortModule.SortablePropertyAttribute>).TypeHandle);
        }
        private void StaticInitializer_22_SortContainer()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.SortContainer).TypeHandle);
        }
        private void StaticInitializer_25_GridLength()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.GridLength).TypeHandle);
        }
        private void StaticInitializer_27_AnimeDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeOverview.AnimeDetails).TypeHandle);
        }
        private void StaticInitializer_28_AnimeOverviewContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeOverview.AnimeOverviewContext).TypeHandle);
        }
        private void StaticInitializer_29_FullShapingContextBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Shared.UiBases.FullShapingContextBase).TypeHandle);
        }
        private void StaticInitializer_30_ContextBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Shared.UiBases.ContextBase).TypeHandle);
        }
        private void StaticInitializer_31_AnimePoster()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimePoster.AnimePoster).TypeHandle);
        }
        private void StaticInitializer_32_AnimeSynopsis()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeSynopsis.AnimeSynopsis).TypeHandle);
        }
        private void StaticInitializer_33_AnimeAlternativeTitles()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeTitle.AnimeAlternativeTitles).TypeHandle);
        }
        private void StaticInitializer_34_AnimeTitle()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.AnimeTitle.AnimeTitle).TypeHandle);
        }
        private void StaticInitializer_35_AnimeMapping()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Mapping.AnimeMapping).TypeHandle);
        }
        private void StaticInitializer_36_AnimeMappingContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Mapping.AnimeMappingContext).TypeHandle);
        }
        private void StaticInitializer_37_MappingResourceDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Mapping.MappingResourceDictionary).TypeHandle);
        }
        private void StaticInitializer_39_GroupBox()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.GroupBox).TypeHandle);
        }
        private void StaticInitializer_40_QueueDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Queues.QueueDictionary).TypeHandle);
        }
        private void StaticInitializer_41_QueueList()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Queues.QueueList).TypeHandle);
        }
        private void StaticInitializer_42_QueueListContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Queues.QueueListContext).TypeHandle);
        }
        private void StaticInitializer_43_AnimatedVisualPlayer()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer).TypeHandle);
        }
        private void StaticInitializer_45_IAnimatedVisualSource()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource).TypeHandle);
        }
        private void StaticInitializer_46_PlayerAnimationOptimization()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization).TypeHandle);
        }
        private void StaticInitializer_47_Enum()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Enum).TypeHandle);
        }
        private void StaticInitializer_48_TimeSpan()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.TimeSpan).TypeHandle);
        }
        private void StaticInitializer_50_CompositionObject()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Composition.CompositionObject).TypeHandle);
        }
        private void StaticInitializer_52_Refresh()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::AnimatedVisuals.Refresh).TypeHandle);
        }
        private void StaticInitializer_53_IReadOnlyDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IReadOnlyDictionary<string, double>).TypeHandle);
        }
        private void StaticInitializer_54_QueueView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Queues.QueueView).TypeHandle);
        }
        private void StaticInitializer_55_QueueContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Queues.QueueContext).TypeHandle);
        }
        private void StaticInitializer_56_QuickSelect()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.QuickSelect.QuickSelect).TypeHandle);
        }
        private void StaticInitializer_57_QuickSelectContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.QuickSelect.QuickSelectContext).TypeHandle);
        }
        private void StaticInitializer_58_SeasonView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SeasonView.SeasonView).TypeHandle);
        }
        private void StaticInitializer_59_SeasonViewContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SeasonView.SeasonViewContext).TypeHandle);
        }
        private void StaticInitializer_60_SourceLink()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SourceLink.SourceLink).TypeHandle);
        }
        private void StaticInitializer_61_SourceLinkContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SourceLink.SourceLinkContext).TypeHandle);
        }
        private void StaticInitializer_62_RatingLine()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.RatingLine).TypeHandle);
        }
        private void StaticInitializer_63_ReviewLine()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SharedControls.ReviewLine).TypeHandle);
        }
        private void StaticInitializer_64_UserDetails()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.UserDetails.UserDetails).TypeHandle);
        }
        private void StaticInitializer_65_UserDetailsContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.UserDetails.UserDetailsContext).TypeHandle);
        }
        private void StaticInitializer_66_CustomDataDisplayComponentBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase).TypeHandle);
        }
        private void StaticInitializer_67_List()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.List<global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry>).TypeHandle);
        }
        private void StaticInitializer_68_ShapingEntry()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry).TypeHandle);
        }
        private void StaticInitializer_69_WatchStatusView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.WatchStatusView.WatchStatusView).TypeHandle);
        }
        private void StaticInitializer_70_WatchStatusViewContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.WatchStatusView.WatchStatusViewContext).TypeHandle);
        }
        private void StaticInitializer_71_Animeography()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Animeography.Animeography).TypeHandle);
        }
        private void StaticInitializer_72_AnimeographyContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Animeography.AnimeographyContext).TypeHandle);
        }
        private void StaticInitializer_73_CharacterView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.CharacterView.CharacterView).TypeHandle);
        }
        private void StaticInitializer_74_CharacterViewContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.CharacterView.CharacterViewContext).TypeHandle);
        }
        private void StaticInitializer_75_SeiyuuView()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SeiyuuView.SeiyuuView).TypeHandle);
        }
        private void StaticInitializer_76_SeiyuuViewContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.SeiyuuView.SeiyuuViewContext).TypeHandle);
        }
        private void StaticInitializer_77_ApiFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ApiFeedback.ApiFeedback).TypeHandle);
        }
        private void StaticInitializer_78_ApiFeedbackContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ApiFeedback.ApiFeedbackContext).TypeHandle);
        }
        private void StaticInitializer_79_CloseableFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Feedback.Controls.CloseableFeedback).TypeHandle);
        }
        private void StaticInitializer_80_FeedbackBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase).TypeHandle);
        }
        private void StaticInitializer_81_CloseableFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.CloseableFeedback).TypeHandle);
        }
        private void StaticInitializer_83_ProgressBar()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar).TypeHandle);
        }
        private void StaticInitializer_85_ProgressBarTemplateSettings()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings).TypeHandle);
        }
        private void StaticInitializer_87_ProgressFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Feedback.Controls.ProgressFeedback).TypeHandle);
        }
        private void StaticInitializer_88_ProgressFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.ProgressFeedback).TypeHandle);
        }
        private void StaticInitializer_89_TimedFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Feedback.Controls.TimedFeedback).TypeHandle);
        }
        private void StaticInitializer_90_TimedFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.TimedFeedback).TypeHandle);
        }
        private void StaticInitializer_91_Feedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.Feedback.Feedback).TypeHandle);
        }
        private void StaticInitializer_92_IFeedbackManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Management.Interfaces.Managers.IFeedbackManager).TypeHandle);
        }
        private void StaticInitializer_93_StorageFeedback()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.StorageFeedback.StorageFeedback).TypeHandle);
        }
        private void StaticInitializer_94_StorageFeedbackContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.StorageFeedback.StorageFeedbackContext).TypeHandle);
        }
        private void StaticInitializer_95_BlacklistItemResourceDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItemResourceDictionary).TypeHandle);
        }
        private void StaticInitializer_96_BlacklistItems()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItems).TypeHandle);
        }
        private void StaticInitializer_97_BlacklistItemsContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItemsContext).TypeHandle);
        }
        private void StaticInitializer_98_BlacklistManager()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Blacklist.BlacklistManager).TypeHandle);
        }
        private void StaticInitializer_99_BlacklistManagerContext()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Blacklist.BlacklistManagerContext).TypeHandle);
        }
        private void StaticInitializer_100_BlacklistResourceDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Blacklist.BlacklistResourceDictionary).TypeHandle);
        }
        private void StaticInitializer_101_DriveTemplateDictionary()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Drives.DriveTemplateDictionary).TypeHandle);
        }
        private void StaticInitializer_102_DriveViewer()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.Drives.DriveViewer).TypeHandle);
        }
        private void StaticInitializer_103_AvDumpHandler()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler).TypeHandle);
        }
        private void StaticInitializer_104_ErrorButtonBase()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase).TypeHandle);
        }
        private void StaticInitializer_105_BlacklistAddButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.BlacklistAddButton).TypeHandle);
        }
        private void StaticInitializer_106_BlacklistRemoveButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.BlacklistRemoveButton).TypeHandle);
        }
        private void StaticInitializer_107_ClearButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton).TypeHandle);
        }
        private void StaticInitializer_108_DeleteButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.DeleteButton).TypeHandle);
        }
        private void StaticInitializer_109_IgnoreDuplicateButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.IgnoreDuplicateButton).TypeHandle);
        }
        private void StaticInitializer_110_RefreshButton()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.RefreshButton).TypeHandle);
        }
    }

}
#pragma warning restore 1591
