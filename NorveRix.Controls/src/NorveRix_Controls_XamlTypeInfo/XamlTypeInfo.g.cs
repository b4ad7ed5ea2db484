#pragma warning disable 1591

namespace NorveRix.Controls.NorveRix_Controls_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType xamlUserType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type userType = _typeTable[typeIndex];

            switch (typeIndex)
            {

            case 0:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Shared.UiBases.DisplayComponentBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_0_DisplayComponentBase;
                xamlUserType.AddMemberName("ContentId");
                xamlUserType.AddMemberName("InstanceId");
                xamlUserType.AddMemberName("ShowResizeHandle");
                xamlUserType.AddMemberName("StartupLoad");
                xamlUserType.AddMemberName("Title");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 1:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 2:  // ValueType System.Guid
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                xamlUserType.StaticInitializer = StaticInitializer_2_Guid;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 3:  // Object System.ValueType
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_3_ValueType;
                xamlType = xamlUserType;
                break;

            case 4:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 5:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 6:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 7:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_7_NetworkMonitor;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 8:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_8_NetworkConnectionMonitor;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 9:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_9_DisposableDisplayComponentBase;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 10:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Shared.UiExtensions.InformationLine
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_10_InformationLine;
                xamlUserType.StaticInitializer = StaticInitializer_10_InformationLine;
                xamlUserType.AddMemberName("ContentTooltip");
                xamlUserType.AddMemberName("InfoToDisplay");
                xamlUserType.AddMemberName("Icon");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 11:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 12:  // NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase NorveRix.Controls.MainWindows.AnimeInformationCard
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_12_AnimeInformationCard;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 13:  // Object NorveRix.Controls.MainWindows.AnimeDisplayModelContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_13_AnimeDisplayModelContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 14:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_14_FullShapingDisplayComponentBase;
                xamlUserType.AddMemberName("FilterablePropertyModule");
                xamlUserType.AddMemberName("GroupingPropertyModule");
                xamlUserType.AddMemberName("ShapingContext");
                xamlUserType.AddMemberName("SortablePropertyModule");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 15:  // VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase<VaraniumSharp.WinUI.FilterModule.FilterablePropertyAttribute> VaraniumSharp.WinUI.FilterModule.PropertyModuleClasses.FilterablePropertyModule
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase`1<VaraniumSharp.WinUI.FilterModule.FilterablePropertyAttribute>"));
                xamlUserType.StaticInitializer = StaticInitializer_15_FilterablePropertyModule;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 16:  // Object VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase`1<VaraniumSharp.WinUI.FilterModule.FilterablePropertyAttribute>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_16_ShapingPropertyModuleBase;
                xamlType = xamlUserType;
                break;

            case 17:  // VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase<VaraniumSharp.WinUI.GroupModule.GroupingPropertyAttribute> VaraniumSharp.WinUI.GroupModule.PropertyModuleClasses.GroupingPropertyModule
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase`1<VaraniumSharp.WinUI.GroupModule.GroupingPropertyAttribute>"));
                xamlUserType.StaticInitializer = StaticInitializer_17_GroupingPropertyModule;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 18:  // Object VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase`1<VaraniumSharp.WinUI.GroupModule.GroupingPropertyAttribute>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_18_ShapingPropertyModuleBase;
                xamlType = xamlUserType;
                break;

            case 19:  // ? NorveRix.Controls.Shared.UiBases.IShapingContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_19_IShapingContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 20:  // VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase<VaraniumSharp.WinUI.SortModule.SortablePropertyAttribute> VaraniumSharp.WinUI.SortModule.PropertyModuleClasses.SortablePropertyModule
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase`1<VaraniumSharp.WinUI.SortModule.SortablePropertyAttribute>"));
                xamlUserType.StaticInitializer = StaticInitializer_20_SortablePropertyModule;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 21:  // Object VaraniumSharp.WinUI.Shared.ShapingModule.ShapingPropertyModuleBase`1<VaraniumSharp.WinUI.SortModule.SortablePropertyAttribute>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_21_ShapingPropertyModuleBase;
                xamlType = xamlUserType;
                break;

            case 22:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Shared.Screens.SortContainer
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_22_SortContainer;
                xamlUserType.StaticInitializer = StaticInitializer_22_SortContainer;
                xamlUserType.AddMemberName("FilterablePropertyModule");
                xamlUserType.AddMemberName("GroupingPropertyModule");
                xamlUserType.AddMemberName("SortablePropertyModule");
                xamlUserType.AddMemberName("TopRowContent");
                xamlUserType.AddMemberName("ListContent");
                xamlUserType.AddMemberName("MinTopWidth");
                xamlUserType.AddMemberName("ShapingButtonText");
                xamlUserType.AddMemberName("SortRowHeight");
                xamlUserType.AddMemberName("TopContentHeight");
                xamlUserType.AddMemberName("TopRowBackContent");
                xamlUserType.AddMemberName("TopRowMiddleContent");
                xamlUserType.AddMemberName("TopRowVerticalContent");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 23:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 24:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 25:  // ValueType Microsoft.UI.Xaml.GridLength
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                xamlUserType.StaticInitializer = StaticInitializer_25_GridLength;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 26:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 27:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.AnimeDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_27_AnimeDetails;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 28:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.AnimeOverviewContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_28_AnimeOverviewContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 29:  // NorveRix.Controls.Shared.UiBases.ContextBase NorveRix.Controls.Shared.UiBases.FullShapingContextBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.ContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_29_FullShapingContextBase;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 30:  // Object NorveRix.Controls.Shared.UiBases.ContextBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_30_ContextBase;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 31:  // NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase NorveRix.Controls.MainWindows.AnimePoster
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_31_AnimePoster;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 32:  // NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase NorveRix.Controls.MainWindows.AnimeSynopsis
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_32_AnimeSynopsis;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 33:  // NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase NorveRix.Controls.MainWindows.AnimeAlternativeTitles
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_33_AnimeAlternativeTitles;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 34:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.AnimeTitle
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_34_AnimeTitle;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 35:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.AnimeMapping
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_35_AnimeMapping;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 36:  // Object NorveRix.Controls.MainWindows.AnimeMappingContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_36_AnimeMappingContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 37:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.MainWindows.MappingResourceDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_37_MappingResourceDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_37_MappingResourceDictionary;
                xamlUserType.DictionaryAdd = MapAdd_37_MappingResourceDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 38:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 39:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_39_GroupBox;
                xamlUserType.StaticInitializer = StaticInitializer_39_GroupBox;
                xamlUserType.AddMemberName("Header");
                xamlUserType.AddMemberName("BodyContent");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 40:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_40_QueueDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_40_QueueDictionary;
                xamlUserType.DictionaryAdd = MapAdd_40_QueueDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 41:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.QueueList
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_41_QueueList;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 42:  // Object NorveRix.Controls.MainWindows.QueueListContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_42_QueueListContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 43:  // Microsoft.UI.Xaml.FrameworkElement Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                xamlUserType.Activator = Activate_43_AnimatedVisualPlayer;
                xamlUserType.StaticInitializer = StaticInitializer_43_AnimatedVisualPlayer;
                xamlUserType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Source");
                xamlUserType.AddMemberName("Source");
                xamlUserType.AddMemberName("AnimationOptimization");
                xamlUserType.AddMemberName("AutoPlay");
                xamlUserType.AddMemberName("Diagnostics");
                xamlUserType.AddMemberName("Duration");
                xamlUserType.AddMemberName("FallbackContent");
                xamlUserType.AddMemberName("IsAnimatedVisualLoaded");
                xamlUserType.AddMemberName("IsPlaying");
                xamlUserType.AddMemberName("PlaybackRate");
                xamlUserType.AddMemberName("ProgressObject");
                xamlUserType.AddMemberName("Stretch");
                xamlType = xamlUserType;
                break;

            case 44:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 45:  // ? Microsoft.UI.Xaml.Controls.IAnimatedVisualSource
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_45_IAnimatedVisualSource;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 46:  // Object Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                xamlUserType.StaticInitializer = StaticInitializer_46_PlayerAnimationOptimization;
                xamlUserType.AddEnumValue("Latency", global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization.Latency);
                xamlUserType.AddEnumValue("Resources", global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization.Resources);
                xamlType = xamlUserType;
                break;

            case 47:  // ValueType System.Enum
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                xamlUserType.StaticInitializer = StaticInitializer_47_Enum;
                xamlType = xamlUserType;
                break;

            case 48:  // ValueType System.TimeSpan
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                xamlUserType.StaticInitializer = StaticInitializer_48_TimeSpan;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 49:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 50:  // Object Microsoft.UI.Composition.CompositionObject
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_50_CompositionObject;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 51:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 52:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.Activator = Activate_52_Refresh;
                xamlUserType.StaticInitializer = StaticInitializer_52_Refresh;
                xamlUserType.AddMemberName("FrameCount");
                xamlUserType.AddMemberName("Framerate");
                xamlUserType.AddMemberName("Duration");
                xamlUserType.AddMemberName("Markers");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 53:  // ? System.Collections.Generic.IReadOnlyDictionary<string, TimeSpan>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_53_IReadOnlyDictionary;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 54:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.QueueView
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_54_QueueView;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 55:  // Object NorveRix.Controls.MainWindows.QueueContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_55_QueueContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 56:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.QuickSelect
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_56_QuickSelect;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 57:  // NorveRix.Controls.Shared.UiBases.ContextBase NorveRix.Controls.MainWindows.QuickSelectContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.ContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_57_QuickSelectContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 58:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.SeasonView
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_58_SeasonView;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 59:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.SeasonViewContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_59_SeasonViewContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 60:  // NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase NorveRix.Controls.MainWindows.SourceLink
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_60_SourceLink;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 61:  // Object NorveRix.Controls.MainWindows.SourceLinkContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_61_SourceLinkContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 62:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Shared.UiExtensions.RatingLine
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_62_RatingLine;
                xamlUserType.StaticInitializer = StaticInitializer_62_RatingLine;
                xamlUserType.AddMemberName("ContentTooltip");
                xamlUserType.AddMemberName("UserRating");
                xamlUserType.AddMemberName("Icon");
                xamlUserType.AddMemberName("DisplayRating");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 63:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Shared.UiExtensions.ReviewLine
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_63_ReviewLine;
                xamlUserType.StaticInitializer = StaticInitializer_63_ReviewLine;
                xamlUserType.AddMemberName("ContentTooltip");
                xamlUserType.AddMemberName("UserReview");
                xamlUserType.AddMemberName("Icon");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 64:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.UserDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_64_UserDetails;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 65:  // Object NorveRix.Controls.MainWindows.UserDetailsContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_65_UserDetailsContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 66:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_66_CustomDataDisplayComponentBase;
                xamlUserType.AddMemberName("EntriesShapedBy");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 67:  // Object System.Collections.Generic.List<NorveRix.Controls.Shared.UiExtensions.ShapingEntry>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_67_List;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.CollectionAdd = VectorAdd_67_List;
                xamlType = xamlUserType;
                break;

            case 68:  // Object NorveRix.Controls.Shared.UiExtensions.ShapingEntry
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_68_ShapingEntry;
                xamlUserType.AddMemberName("EntryType");
                xamlUserType.AddMemberName("Header");
                xamlUserType.AddMemberName("Identifier");
                xamlUserType.AddMemberName("PropertyName");
                xamlUserType.AddMemberName("Tooltip");
                xamlType = xamlUserType;
                break;

            case 69:  // NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase NorveRix.Controls.MainWindows.WatchStatusView
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_69_WatchStatusView;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 70:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.WatchStatusViewContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_70_WatchStatusViewContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 71:  // NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase NorveRix.Controls.MainWindows.Animeography
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_71_Animeography;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 72:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.AnimeographyContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_72_AnimeographyContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 73:  // NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase NorveRix.Controls.MainWindows.CharacterView
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_73_CharacterView;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 74:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.CharacterViewContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_74_CharacterViewContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 75:  // NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase NorveRix.Controls.MainWindows.SeiyuuView
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_75_SeiyuuView;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 76:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.SeiyuuViewContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_76_SeiyuuViewContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 77:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.ApiFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_77_ApiFeedback;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 78:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.ApiFeedbackContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_78_ApiFeedbackContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 79:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Feedback.CloseableFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_79_CloseableFeedback;
                xamlUserType.AddMemberName("FeedbackBase");
                xamlUserType.AddMemberName("FeedbackDetails");
                xamlUserType.AddMemberName("HasHeader");
                xamlUserType.AddMemberName("HasIcon");
                xamlUserType.AddMemberName("Icon");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 80:  // Object NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_80_FeedbackBase;
                xamlType = xamlUserType;
                break;

            case 81:  // NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.CloseableFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase"));
                xamlUserType.StaticInitializer = StaticInitializer_81_CloseableFeedback;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 82:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 83:  // Microsoft.UI.Xaml.Controls.Primitives.RangeBase Microsoft.UI.Xaml.Controls.ProgressBar
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
                xamlUserType.Activator = Activate_83_ProgressBar;
                xamlUserType.StaticInitializer = StaticInitializer_83_ProgressBar;
                xamlUserType.AddMemberName("IsIndeterminate");
                xamlUserType.AddMemberName("ShowError");
                xamlUserType.AddMemberName("ShowPaused");
                xamlUserType.AddMemberName("TemplateSettings");
                xamlType = xamlUserType;
                break;

            case 84:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 85:  // Microsoft.UI.Xaml.DependencyObject Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                xamlUserType.StaticInitializer = StaticInitializer_85_ProgressBarTemplateSettings;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 86:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 87:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Feedback.ProgressFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_87_ProgressFeedback;
                xamlUserType.AddMemberName("FeedbackBase");
                xamlUserType.AddMemberName("HasHeader");
                xamlUserType.AddMemberName("HasIcon");
                xamlUserType.AddMemberName("Icon");
                xamlUserType.AddMemberName("ProgressDetails");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 88:  // NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.ProgressFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase"));
                xamlUserType.StaticInitializer = StaticInitializer_88_ProgressFeedback;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 89:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Feedback.TimedFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_89_TimedFeedback;
                xamlUserType.AddMemberName("DisplayTime");
                xamlUserType.AddMemberName("FeedbackBase");
                xamlUserType.AddMemberName("FeedbackDetails");
                xamlUserType.AddMemberName("HasHeader");
                xamlUserType.AddMemberName("HasIcon");
                xamlUserType.AddMemberName("Icon");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 90:  // NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.TimedFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase"));
                xamlUserType.StaticInitializer = StaticInitializer_90_TimedFeedback;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 91:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.Feedback.Feedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_91_Feedback;
                xamlUserType.AddMemberName("FeedbackManager");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 92:  // ? NorveRix.Management.Interfaces.Managers.IFeedbackManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_92_IFeedbackManager;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 93:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.StorageFeedback
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_93_StorageFeedback;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 94:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.StorageFeedbackContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_94_StorageFeedbackContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 95:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.ControlsFiles.BlacklistManager.BlacklistItemResourceDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_95_BlacklistItemResourceDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_95_BlacklistItemResourceDictionary;
                xamlUserType.DictionaryAdd = MapAdd_95_BlacklistItemResourceDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 96:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.ControlsFiles.BlacklistManager.BlacklistItems
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_96_BlacklistItems;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 97:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.ControlsFiles.BlacklistManager.BlacklistItemsContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_97_BlacklistItemsContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 98:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.ControlsFiles.BlacklistManager.BlacklistManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_98_BlacklistManager;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 99:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.ControlsFiles.BlacklistManager.BlacklistManagerContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_99_BlacklistManagerContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 100:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.ControlsFiles.BlacklistManager.BlacklistResourceDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_100_BlacklistResourceDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_100_BlacklistResourceDictionary;
                xamlUserType.DictionaryAdd = MapAdd_100_BlacklistResourceDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 101:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.ControlsFiles.DriveTemplate.DriveTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_101_DriveTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_101_DriveTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_101_DriveTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 102:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.ControlsFiles.DriveTemplate.DriveViewer
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_102_DriveViewer;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 103:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.ControlsFiles.ErrorHandlers.AvDumpHandler
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_103_AvDumpHandler;
                xamlUserType.AddMemberName("EnableControls");
                xamlUserType.AddMemberName("Feedback");
                xamlUserType.AddMemberName("OpenAccelerator");
                xamlUserType.AddMemberName("OpenNyaa");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 104:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_104_ErrorButtonBase;
                xamlUserType.AddMemberName("ButtonEnabled");
                xamlUserType.AddMemberName("ButtonIndex");
                xamlUserType.AddMemberName("ButtonWidth");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 105:  // NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.BlacklistAddButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase"));
                xamlUserType.StaticInitializer = StaticInitializer_105_BlacklistAddButton;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 106:  // NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.BlacklistRemoveButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase"));
                xamlUserType.StaticInitializer = StaticInitializer_106_BlacklistRemoveButton;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 107:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_107_ClearButton;
                xamlUserType.AddMemberName("ButtonIndex");
                xamlUserType.AddMemberName("ButtonWidth");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 108:  // NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.DeleteButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase"));
                xamlUserType.StaticInitializer = StaticInitializer_108_DeleteButton;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 109:  // NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.IgnoreDuplicateButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase"));
                xamlUserType.StaticInitializer = StaticInitializer_109_IgnoreDuplicateButton;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 110:  // NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.RefreshButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase"));
                xamlUserType.StaticInitializer = StaticInitializer_110_RefreshButton;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 111:  // NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.SkipRenameButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase"));
                xamlUserType.StaticInitializer = StaticInitializer_111_SkipRenameButton;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 112:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.GeneralErrorHandler
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_112_GeneralErrorHandler;
                xamlUserType.AddMemberName("Buttons");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 113:  // System.Array NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.IErrorHandlerButton[]
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Array"));
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 114:  // Object System.Array
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_114_Array;
                xamlType = xamlUserType;
                break;

            case 115:  // ? NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.IErrorHandlerButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_115_IErrorHandlerButton;
                xamlUserType.AddMemberName("ButtonIndex");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 116:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_116_ImportDetailsBase;
                xamlUserType.AddMemberName("Ticket");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 117:  // Object NorveRix.Management.Managers.FileManager.ImportFlow.ProcessingTicket
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_117_ProcessingTicket;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 118:  // NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase"));
                xamlUserType.StaticInitializer = StaticInitializer_118_AnidbDetails;
                xamlUserType.AddMemberName("AnidbFileDetails");
                xamlUserType.AddMemberName("EnableHyperLink");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 119:  // Object NorveRix.Management.Managers.FileManager.ImportFlow.AnidbImportFileDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_119_AnidbImportFileDetails;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 120:  // NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase"));
                xamlUserType.StaticInitializer = StaticInitializer_120_FileDetails;
                xamlUserType.AddMemberName("FileAddPayload");
                xamlUserType.AddMemberName("FingerprintPayload");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 121:  // ? NorveRix.Management.Managers.FileManager.ImportFlow.IFileAddPayload
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_121_IFileAddPayload;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 122:  // ? VaraniumSharp.Interfaces.AniDb.Udp.IFingerprintPayload
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_122_IFingerprintPayload;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 123:  // NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProcessingDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase"));
                xamlUserType.StaticInitializer = StaticInitializer_123_ProcessingDetails;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 124:  // NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase"));
                xamlUserType.StaticInitializer = StaticInitializer_124_ProviderDetails;
                xamlUserType.AddMemberName("EnableHyperLink");
                xamlUserType.AddMemberName("ProviderAnimeDetails");
                xamlUserType.AddMemberName("ProviderEpisode");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 125:  // Object NorveRix.Management.Managers.FileManager.ImportFlow.ProviderAnimeDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_125_ProviderAnimeDetails;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 126:  // ValueType System.Nullable<int>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                xamlUserType.SetBoxedType(GetXamlTypeByName("Int32"));
                xamlUserType.BoxInstance = xamlUserType.BoxType<int>;
                xamlUserType.StaticInitializer = StaticInitializer_126_Nullable;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 127:  // NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.SourceDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase"));
                xamlUserType.StaticInitializer = StaticInitializer_127_SourceDetails;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 128:  // NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.TargetDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase"));
                xamlUserType.StaticInitializer = StaticInitializer_128_TargetDetails;
                xamlUserType.AddMemberName("Target");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 129:  // Object NorveRix.Management.Managers.FileManager.ImportFlow.TargetDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_129_TargetDetails;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 130:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.FileImportLog
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_130_FileImportLog;
                xamlUserType.AddMemberName("SelectedTicket");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 131:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_131_TooltipGroupBox;
                xamlUserType.StaticInitializer = StaticInitializer_131_TooltipGroupBox;
                xamlUserType.AddMemberName("Header");
                xamlUserType.AddMemberName("ToolTipBody");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 132:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Shared.ControlTemplates.ImportFlowResourceDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_132_ImportFlowResourceDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_132_ImportFlowResourceDictionary;
                xamlUserType.DictionaryAdd = MapAdd_132_ImportFlowResourceDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 133:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.ImportTicketViewer
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_133_ImportTicketViewer;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 134:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.ImportTicketViewerContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_134_ImportTicketViewerContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 135:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.RootManagement
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_135_RootManagement;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 136:  // Object NorveRix.Controls.MainWindows.RootManagementContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_136_RootManagementContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 137:  // Microsoft.UI.Xaml.Controls.IconElement Microsoft.UI.Xaml.Controls.ImageIcon
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.IconElement"));
                xamlUserType.Activator = Activate_137_ImageIcon;
                xamlUserType.StaticInitializer = StaticInitializer_137_ImageIcon;
                xamlUserType.AddMemberName("Source");
                xamlType = xamlUserType;
                break;

            case 138:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 139:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Shared.ControlTemplates.RootTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_139_RootTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_139_RootTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_139_RootTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 140:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.TokenMonitor
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_140_TokenMonitor;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 141:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.TokenMonitorContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_141_TokenMonitorContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 142:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.MainWindows.TokenMonitorDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_142_TokenMonitorDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_142_TokenMonitorDictionary;
                xamlUserType.DictionaryAdd = MapAdd_142_TokenMonitorDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 143:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.FileImportTooling.UserFileDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_143_UserFileDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_143_UserFileDictionary;
                xamlUserType.DictionaryAdd = MapAdd_143_UserFileDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 144:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.FileImportTooling.UserFiles
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_144_UserFiles;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 145:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.FileImportTooling.UserFilesContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_145_UserFilesContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 146:  // Microsoft.UI.Xaml.Controls.ContentControl Microsoft.UI.Xaml.Controls.SplitButton
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                xamlUserType.Activator = Activate_146_SplitButton;
                xamlUserType.StaticInitializer = StaticInitializer_146_SplitButton;
                xamlUserType.AddMemberName("Flyout");
                xamlUserType.AddMemberName("Command");
                xamlUserType.AddMemberName("CommandParameter");
                xamlType = xamlUserType;
                break;

            case 147:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 148:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 149:  // ? System.Windows.Input.ICommand
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_149_ICommand;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 150:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.MediaPlayerControl
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_150_MediaPlayerControl;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 151:  // NorveRix.Controls.Shared.UiBases.ContextBase NorveRix.Controls.MainWindows.MediaPlayerControlContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.ContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_151_MediaPlayerControlContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 152:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.Playlist
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_152_Playlist;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 153:  // NorveRix.Controls.Shared.UiBases.ContextBase NorveRix.Controls.MainWindows.PlaylistContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.ContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_153_PlaylistContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 154:  // Microsoft.UI.Xaml.Controls.Control Microsoft.UI.Xaml.Controls.ProgressRing
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                xamlUserType.Activator = Activate_154_ProgressRing;
                xamlUserType.StaticInitializer = StaticInitializer_154_ProgressRing;
                xamlUserType.AddMemberName("IsIndeterminate");
                xamlUserType.AddMemberName("Value");
                xamlUserType.AddMemberName("IsActive");
                xamlUserType.AddMemberName("Maximum");
                xamlUserType.AddMemberName("Minimum");
                xamlUserType.AddMemberName("TemplateSettings");
                xamlType = xamlUserType;
                break;

            case 155:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 156:  // Microsoft.UI.Xaml.DependencyObject Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                xamlUserType.StaticInitializer = StaticInitializer_156_ProgressRingTemplateSettings;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 157:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.MainWindows.PlaylistDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_157_PlaylistDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_157_PlaylistDictionary;
                xamlUserType.DictionaryAdd = MapAdd_157_PlaylistDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 158:  // NorveRix.Controls.Shared.UiBases.DisplayComponentBase NorveRix.Controls.MainWindows.SearchBox
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_158_SearchBox;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 159:  // ? NorveRix.Management.Interfaces.Managers.ISearchManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_159_ISearchManager;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 160:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.MainWindows.SearchResults
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_160_SearchResults;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 161:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.MainWindows.SearchResultsContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_161_SearchResultsContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 162:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.SettingBlock
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_162_SettingBlock;
                xamlUserType.StaticInitializer = StaticInitializer_162_SettingBlock;
                xamlUserType.AddMemberName("HeadingText");
                xamlUserType.AddMemberName("DetailText");
                xamlUserType.AddMemberName("SettingControls");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 163:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.AnidbCredentials
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_163_AnidbCredentials;
                xamlUserType.StaticInitializer = StaticInitializer_163_AnidbCredentials;
                xamlUserType.AddMemberName("AddToList");
                xamlUserType.AddMemberName("ConfigurationChanged");
                xamlUserType.AddMemberName("CredentialsProvided");
                xamlUserType.AddMemberName("LoginEnabled");
                xamlUserType.AddMemberName("ObscuredPassword");
                xamlUserType.AddMemberName("ShowInputBoxes");
                xamlUserType.AddMemberName("ShowSettings");
                xamlUserType.AddMemberName("SyncFiles");
                xamlUserType.AddMemberName("UdpAssistant");
                xamlUserType.AddMemberName("Username");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 164:  // ? NorveRix.Management.Interfaces.AniDb.Udp.IAnidbUdpAssistant
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_164_IAnidbUdpAssistant;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 165:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.AnidbUdpCredentials
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_165_AnidbUdpCredentials;
                xamlUserType.StaticInitializer = StaticInitializer_165_AnidbUdpCredentials;
                xamlUserType.AddMemberName("GenerateAvDump");
                xamlUserType.AddMemberName("InputEnabled");
                xamlUserType.AddMemberName("ObscuredPassword");
                xamlUserType.AddMemberName("SaveEnabled");
                xamlUserType.AddMemberName("UdpAssistant");
                xamlUserType.AddMemberName("Username");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 166:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.SettingHeader
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_166_SettingHeader;
                xamlUserType.StaticInitializer = StaticInitializer_166_SettingHeader;
                xamlUserType.AddMemberName("HeaderIcon");
                xamlUserType.AddMemberName("HeaderText");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 167:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 168:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.MisakaNetwork
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_168_MisakaNetwork;
                xamlUserType.StaticInitializer = StaticInitializer_168_MisakaNetwork;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 169:  // ? NorveRix.Management.Interfaces.MisakaNetwork.IXeTokenManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_169_IXeTokenManager;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 170:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.MisakaNetworkAuthentication
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_170_MisakaNetworkAuthentication;
                xamlUserType.AddMemberName("Context");
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.AddMemberName("UdpAssistant");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 171:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.CacheStatistics
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_171_CacheStatistics;
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 172:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.CacheTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_172_CacheTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_172_CacheTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_172_CacheTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 173:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.ProviderSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_173_ProviderSettings;
                xamlUserType.AddMemberName("Context");
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 174:  // ? NorveRix.Management.Interfaces.Managers.IProviderManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_174_IProviderManager;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 175:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.ImageStatisticsTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_175_ImageStatisticsTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_175_ImageStatisticsTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_175_ImageStatisticsTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 176:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.ImageStorageStatistics
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_176_ImageStorageStatistics;
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("ImageManager");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 177:  // ? NorveRix.Management.Interfaces.Managers.IImageManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_177_IImageManager;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 178:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.IndexSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_178_IndexSettings;
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("IndexManagers");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 179:  // System.Collections.ObjectModel.Collection<NorveRix.Management.Interfaces.Managers.IIndexManager> System.Collections.ObjectModel.ObservableCollection<NorveRix.Management.Interfaces.Managers.IIndexManager>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<NorveRix.Management.Interfaces.Managers.IIndexManager>"));
                xamlUserType.StaticInitializer = StaticInitializer_179_ObservableCollection;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.CollectionAdd = VectorAdd_179_ObservableCollection;
                xamlType = xamlUserType;
                break;

            case 180:  // Object System.Collections.ObjectModel.Collection`1<NorveRix.Management.Interfaces.Managers.IIndexManager>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.Activator = Activate_180_Collection;
                xamlUserType.StaticInitializer = StaticInitializer_180_Collection;
                xamlUserType.CollectionAdd = VectorAdd_180_Collection;
                xamlType = xamlUserType;
                break;

            case 181:  // ? NorveRix.Management.Interfaces.Managers.IIndexManager
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_181_IIndexManager;
                xamlUserType.AddMemberName("BackgroundProcessing");
                xamlUserType.AddMemberName("CanOptimize");
                xamlUserType.AddMemberName("CanRebuild");
                xamlUserType.AddMemberName("DataType");
                xamlUserType.AddMemberName("IndexDescription");
                xamlUserType.AddMemberName("IndexName");
                xamlUserType.AddMemberName("ItemsAddedSinceLastOptimization");
                xamlUserType.AddMemberName("LastAddedEntry");
                xamlUserType.AddMemberName("LastIndexOptimization");
                xamlUserType.AddMemberName("LastItemAddedDate");
                xamlUserType.AddMemberName("LastOptimizationDuration");
                xamlUserType.AddMemberName("LastRebuild");
                xamlUserType.AddMemberName("LastRebuildDuration");
                xamlUserType.AddMemberName("LastSearch");
                xamlUserType.AddMemberName("LastSearchDuration");
                xamlUserType.AddMemberName("LastSearchResults");
                xamlUserType.AddMemberName("Provider");
                xamlUserType.AddMemberName("Status");
                xamlType = xamlUserType;
                break;

            case 182:  // Object NorveRix.Models.Enumerations.DataTypes
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                xamlUserType.StaticInitializer = StaticInitializer_182_DataTypes;
                xamlUserType.AddEnumValue("Anime", global::NorveRix.Models.Enumerations.DataTypes.Anime);
                xamlUserType.AddEnumValue("Character", global::NorveRix.Models.Enumerations.DataTypes.Character);
                xamlUserType.AddEnumValue("Seiyuu", global::NorveRix.Models.Enumerations.DataTypes.Seiyuu);
                xamlUserType.AddEnumValue("Episode", global::NorveRix.Models.Enumerations.DataTypes.Episode);
                xamlUserType.AddEnumValue("User", global::NorveRix.Models.Enumerations.DataTypes.User);
                xamlUserType.AddEnumValue("Titles", global::NorveRix.Models.Enumerations.DataTypes.Titles);
                xamlUserType.AddEnumValue("Mapping", global::NorveRix.Models.Enumerations.DataTypes.Mapping);
                xamlUserType.AddEnumValue("Blacklist", global::NorveRix.Models.Enumerations.DataTypes.Blacklist);
                xamlUserType.AddEnumValue("Queue", global::NorveRix.Models.Enumerations.DataTypes.Queue);
                xamlUserType.AddEnumValue("WatchSession", global::NorveRix.Models.Enumerations.DataTypes.WatchSession);
                xamlUserType.AddEnumValue("File", global::NorveRix.Models.Enumerations.DataTypes.File);
                xamlType = xamlUserType;
                break;

            case 183:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 184:  // ValueType System.DateTime
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
                xamlUserType.StaticInitializer = StaticInitializer_184_DateTime;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 185:  // Object NorveRix.Models.Enumerations.DataProviders
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                xamlUserType.StaticInitializer = StaticInitializer_185_DataProviders;
                xamlUserType.AddEnumValue("Anidb", global::NorveRix.Models.Enumerations.DataProviders.Anidb);
                xamlUserType.AddEnumValue("AniList", global::NorveRix.Models.Enumerations.DataProviders.AniList);
                xamlUserType.AddEnumValue("Mal", global::NorveRix.Models.Enumerations.DataProviders.Mal);
                xamlUserType.AddEnumValue("User", global::NorveRix.Models.Enumerations.DataProviders.User);
                xamlType = xamlUserType;
                break;

            case 186:  // Object NorveRix.Management.Managers.Indexing.Base.IndexStatus
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
                xamlUserType.StaticInitializer = StaticInitializer_186_IndexStatus;
                xamlUserType.AddEnumValue("Building", global::NorveRix.Management.Managers.Indexing.Base.IndexStatus.Building);
                xamlUserType.AddEnumValue("Optimizing", global::NorveRix.Management.Managers.Indexing.Base.IndexStatus.Optimizing);
                xamlUserType.AddEnumValue("Searching", global::NorveRix.Management.Managers.Indexing.Base.IndexStatus.Searching);
                xamlUserType.AddEnumValue("Idle", global::NorveRix.Management.Managers.Indexing.Base.IndexStatus.Idle);
                xamlUserType.AddEnumValue("Adding", global::NorveRix.Management.Managers.Indexing.Base.IndexStatus.Adding);
                xamlType = xamlUserType;
                break;

            case 187:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.IndexTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_187_IndexTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_187_IndexTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_187_IndexTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 188:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.JsonSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_188_JsonSettings;
                xamlUserType.AddMemberName("Context");
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("LogLevels");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 189:  // VaraniumSharp.Configuration.ReconfigurableSettingBase NorveRix.Controls.Settings.JsonSettingsContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("VaraniumSharp.Configuration.ReconfigurableSettingBase"));
                xamlUserType.StaticInitializer = StaticInitializer_189_JsonSettingsContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 190:  // Object VaraniumSharp.Configuration.ReconfigurableSettingBase
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_190_ReconfigurableSettingBase;
                xamlType = xamlUserType;
                break;

            case 191:  // Object System.Collections.Generic.List<Serilog.Events.LogEventLevel>
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_191_List;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.CollectionAdd = VectorAdd_191_List;
                xamlType = xamlUserType;
                break;

            case 192:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.HistoryMaintenance
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_192_HistoryMaintenance;
                xamlUserType.StaticInitializer = StaticInitializer_192_HistoryMaintenance;
                xamlUserType.AddMemberName("HistoryContext");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 193:  // Object NorveRix.Controls.Settings.HistoryMaintenanceContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_193_HistoryMaintenanceContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 194:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.LayoutMaintenance
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_194_LayoutMaintenance;
                xamlUserType.StaticInitializer = StaticInitializer_194_LayoutMaintenance;
                xamlUserType.AddMemberName("LayoutContext");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 195:  // Object NorveRix.Controls.Settings.LayoutMaintenanceContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_195_LayoutMaintenanceContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 196:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.UserDataMaintenance
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_196_UserDataMaintenance;
                xamlUserType.StaticInitializer = StaticInitializer_196_UserDataMaintenance;
                xamlUserType.AddMemberName("UserDataContext");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 197:  // Object NorveRix.Controls.Settings.UserDataMaintenanceContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_197_UserDataMaintenanceContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 198:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.QueueMigration
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_198_QueueMigration;
                xamlUserType.StaticInitializer = StaticInitializer_198_QueueMigration;
                xamlUserType.AddMemberName("QueueMigrationContext");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 199:  // Object NorveRix.Controls.Settings.QueueMigrationContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_199_QueueMigrationContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 200:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.MaintenanceSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_200_MaintenanceSettings;
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("HistoryMaintenanceContext");
                xamlUserType.AddMemberName("LayoutMaintenanceContext");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.AddMemberName("QueueMigrationContext");
                xamlUserType.AddMemberName("UserDataMaintenanceContext");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 201:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.MediaPlaybackSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_201_MediaPlaybackSettings;
                xamlUserType.AddMemberName("Context");
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 202:  // Object NorveRix.Controls.Settings.MediaPlaybackSettingsContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_202_MediaPlaybackSettingsContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 203:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.PerformanceBlock
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_203_PerformanceBlock;
                xamlUserType.StaticInitializer = StaticInitializer_203_PerformanceBlock;
                xamlUserType.AddMemberName("DetailText");
                xamlUserType.AddMemberName("HeaderText");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 204:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.PerformanceSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_204_PerformanceSettings;
                xamlUserType.AddMemberName("Context");
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 205:  // Object NorveRix.Controls.Settings.PerformanceSettingsContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_205_PerformanceSettingsContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 206:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.WatchTargetSettings
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_206_WatchTargetSettings;
                xamlUserType.StaticInitializer = StaticInitializer_206_WatchTargetSettings;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 207:  // Object NorveRix.Controls.Settings.WatchSettingContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_207_WatchSettingContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 208:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.Settings.WatchDetails
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.StaticInitializer = StaticInitializer_208_WatchDetails;
                xamlUserType.AddMemberName("ControlIndex");
                xamlUserType.AddMemberName("ControlTitle");
                xamlUserType.AddMemberName("NavigationEntryIndex");
                xamlUserType.AddMemberName("NavigationEntryTitle");
                xamlUserType.AddMemberName("NavigationGlyph");
                xamlUserType.AddMemberName("WatchSettingContext");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 209:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.WatchSessions.WatchSessionDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_209_WatchSessionDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_209_WatchSessionDictionary;
                xamlUserType.DictionaryAdd = MapAdd_209_WatchSessionDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 210:  // NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase NorveRix.Controls.WatchSessions.WatchSessions
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisposableDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_210_WatchSessions;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 211:  // Object NorveRix.Controls.WatchSessions.WatchSessionContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_211_WatchSessionContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 212:  // Microsoft.UI.Xaml.Controls.UserControl NorveRix.Controls.WatchSessions.HistoryRapidNavigation
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_212_HistoryRapidNavigation;
                xamlUserType.StaticInitializer = StaticInitializer_212_HistoryRapidNavigation;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 213:  // Object NorveRix.Controls.WatchSessions.HistoryNavigationModule
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_213_HistoryNavigationModule;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 214:  // NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase NorveRix.Controls.WatchSessions.WeeklyWatchHistory
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase"));
                xamlUserType.StaticInitializer = StaticInitializer_214_WeeklyWatchHistory;
                xamlUserType.AddMemberName("Context");
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 215:  // NorveRix.Controls.Shared.UiBases.FullShapingContextBase NorveRix.Controls.WatchSessions.WeeklyWatchHistoryContext
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingContextBase"));
                xamlUserType.StaticInitializer = StaticInitializer_215_WeeklyWatchHistoryContext;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 216:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.WatchSessions.WeeklyWatchHistoryDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_216_WeeklyWatchHistoryDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_216_WeeklyWatchHistoryDictionary;
                xamlUserType.DictionaryAdd = MapAdd_216_WeeklyWatchHistoryDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 217:  // Microsoft.UI.Xaml.Controls.Control Microsoft.UI.Xaml.Controls.RatingControl
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                xamlUserType.Activator = Activate_217_RatingControl;
                xamlUserType.StaticInitializer = StaticInitializer_217_RatingControl;
                xamlUserType.AddMemberName("MaxRating");
                xamlUserType.AddMemberName("Value");
                xamlUserType.AddMemberName("Caption");
                xamlUserType.AddMemberName("InitialSetValue");
                xamlUserType.AddMemberName("IsClearEnabled");
                xamlUserType.AddMemberName("IsReadOnly");
                xamlUserType.AddMemberName("ItemInfo");
                xamlUserType.AddMemberName("PlaceholderValue");
                xamlType = xamlUserType;
                break;

            case 218:  // Microsoft.UI.Xaml.DependencyObject Microsoft.UI.Xaml.Controls.RatingItemInfo
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                xamlUserType.StaticInitializer = StaticInitializer_218_RatingItemInfo;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 219:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_219_SortControl;
                xamlUserType.StaticInitializer = StaticInitializer_219_SortControl;
                xamlUserType.AddMemberName("SortablePropertyModule");
                xamlUserType.AddMemberName("ControlHelper");
                xamlType = xamlUserType;
                break;

            case 220:  // Object VaraniumSharp.WinUI.SortModule.PropertyModuleClasses.ShapingControlHelper
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_220_ShapingControlHelper;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 221:  // Microsoft.UI.Xaml.Controls.UserControl VaraniumSharp.WinUI.GroupModule.PropertyModuleClasses.GroupControl
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_221_GroupControl;
                xamlUserType.StaticInitializer = StaticInitializer_221_GroupControl;
                xamlUserType.AddMemberName("GroupingPropertyModule");
                xamlUserType.AddMemberName("ControlHelper");
                xamlType = xamlUserType;
                break;

            case 222:  // Object VaraniumSharp.WinUI.GroupModule.PropertyModuleClasses.ShapingControlHelper
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
                xamlUserType.StaticInitializer = StaticInitializer_222_ShapingControlHelper;
                xamlUserType.SetIsReturnTypeStub();
                xamlType = xamlUserType;
                break;

            case 223:
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                xamlUserType.Activator = Activate_223_FilterControl;
                xamlUserType.StaticInitializer = StaticInitializer_223_FilterControl;
                xamlUserType.AddMemberName("FilterablePropertyModule");
                xamlType = xamlUserType;
                break;

            case 224:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.AnimeTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_224_AnimeTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_224_AnimeTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_224_AnimeTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 225:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.CharacterTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_225_CharacterTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_225_CharacterTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_225_CharacterTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 226:
                xamlType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlSystemBaseType(typeName, userType);
                break;

            case 227:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.SeiyuuTemplateDictionary
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_227_SeiyuuTemplateDictionary;
                xamlUserType.StaticInitializer = StaticInitializer_227_SeiyuuTemplateDictionary;
                xamlUserType.DictionaryAdd = MapAdd_227_SeiyuuTemplateDictionary;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 228:  // Microsoft.UI.Xaml.ResourceDictionary NorveRix.Controls.Settings.TicketTemplate
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                xamlUserType.Activator = Activate_228_TicketTemplate;
                xamlUserType.StaticInitializer = StaticInitializer_228_TicketTemplate;
                xamlUserType.DictionaryAdd = MapAdd_228_TicketTemplate;
                xamlUserType.SetIsLocalType();
                xamlType = xamlUserType;
                break;

            case 229:  // Microsoft.UI.Xaml.DependencyObject Microsoft.UI.Xaml.Controls.TreeViewNode
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                xamlUserType.Activator = Activate_229_TreeViewNode;
                xamlUserType.StaticInitializer = StaticInitializer_229_TreeViewNode;
                xamlUserType.AddMemberName("Children");
                xamlUserType.AddMemberName("Content");
                xamlUserType.AddMemberName("Depth");
                xamlUserType.AddMemberName("HasChildren");
                xamlUserType.AddMemberName("HasUnrealizedChildren");
                xamlUserType.AddMemberName("IsExpanded");
                xamlUserType.AddMemberName("Parent");
                xamlUserType.SetIsBindable();
                xamlType = xamlUserType;
                break;

            case 230:  // ? System.Collections.IList
                xamlUserType = new global::NorveRix.Controls.NorveRix_Controls_XamlTypeInfo.XamlUserType(this, typeName, userType, null);
                xamlUserType.StaticInitializer = StaticInitializer_230_IList;
                xamlUserType.SetIsReturnTypeStub();
                xamlUserType.CollectionAdd = VectorAdd_230_IList;
                xamlType = xamlUserType;
                break;
            }
            return xamlType;
        }
    }
}

#pragma warning restore 1591
