#nullable disable
#pragma warning disable 612, 618
#pragma warning disable 649 // Field is never assigned
#pragma warning disable 169 // Field is never used
#pragma warning disable 8618 // Non-nullable field is uninitialized
#pragma warning disable CS0108 // Type hides inherited member, missing new keyword
#pragma warning disable CS0114 // Member hides inherited member, missing new or override keyword
#pragma warning disable CS1591 // Public Member or Type missing a code comments

#pragma warning disable 8073 // Unused equality test for value types

namespace NorveRix.Controls.NorveRix_Controls_XamlTypeInfo
{
    using global::System;

    using global::System.Diagnostics;

    using global::System.Diagnostics.CodeAnalysis;

    using global::System.Reflection;

    using global::System.Runtime.CompilerServices;

    using global::System.Text;

    using global::Windows.UI.Xaml;

    using global::Windows.UI.Xaml.Data;

    using global::Windows.UI.Xaml.Input;

    using global::Windows.UI.Xaml.Markup;

    using global::Windows.UI.Xaml.Media;

    using global::Windows.UI.Xaml.Media.Animation;

    using global::Microsoft.UI.Xaml;

    using global::Microsoft.UI.Xaml.Controls;

    using global::Microsoft.UI.Xaml.Controls.Primitives;

    using global::Microsoft.UI.Xaml.Data;

    using global::Microsoft.UI.Xaml.Input;

    using global::Microsoft.UI.Xaml.Markup;

    using global::Microsoft.UI.Xaml.Media;

    using global::Microsoft.UI.Xaml.Media.Animation;
    /// <summary>
    /// XamlTypeInfoProvider
    /// </summary>
    internal partial class XamlTypeInfoProvider
    {

        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            XamlMember xamlMember = null;
            switch (longMemberName)
            {

                case "NorveRix.Controls.Shared.UiBases.DisplayComponentBase.ContentId":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "ContentId", "Guid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).ContentId);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.DisplayComponentBase.InstanceId":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "InstanceId", "Guid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).InstanceId);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).InstanceId = (global::System.Guid)v);
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.DisplayComponentBase.ShowResizeHandle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "ShowResizeHandle", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).ShowResizeHandle);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).ShowResizeHandle = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.DisplayComponentBase.StartupLoad":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "StartupLoad", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).StartupLoad);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).StartupLoad = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.DisplayComponentBase.Title":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.DisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "Title", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).Title);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Shared.UiBases.DisplayComponentBase)o).Title = (string)v);
                        break;
                    }
                case "NorveRix.Controls.Network.NetworkMonitor.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Network.NetworkMonitor")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Management.Managers.MisakaNetwork.NetworkConnectionMonitor");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Network.NetworkMonitor)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.InformationLine.ContentTooltip":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.InformationLine")) ;
                        xamlMember = new XamlMember(this, "ContentTooltip", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.InformationLine)o).ContentTooltip);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.InformationLine)o).ContentTooltip = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.InformationLine.InfoToDisplay":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.InformationLine")) ;
                        xamlMember = new XamlMember(this, "InfoToDisplay", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.InformationLine)o).InfoToDisplay);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.InformationLine)o).InfoToDisplay = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.InformationLine.Icon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.InformationLine")) ;
                        xamlMember = new XamlMember(this, "Icon", "Microsoft.UI.Xaml.UIElement");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.InformationLine)o).Icon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.InformationLine)o).Icon = (global::Microsoft.UI.Xaml.UIElement)v);
                        break;
                    }
                case "NorveRix.Controls.AnimeInformation.AnimeInformationCard.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeInformation.AnimeInformationCard")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SharedContext.AnimeDisplayModelContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeInformation.AnimeInformationCard)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase.FilterablePropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "FilterablePropertyModule", "VaraniumSharp.WinUI.FilterModule.FilterablePropertyModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase)o).FilterablePropertyModule);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase.GroupingPropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "GroupingPropertyModule", "VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase)o).GroupingPropertyModule);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase.ShapingContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "ShapingContext", "NorveRix.Controls.Interfaces.Context.IShapingContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase)o).ShapingContext);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase.SortablePropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "SortablePropertyModule", "VaraniumSharp.WinUI.SortModule.SortablePropertyModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.FullShapingDisplayComponentBase)o).SortablePropertyModule);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.FilterablePropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "FilterablePropertyModule", "VaraniumSharp.WinUI.FilterModule.FilterablePropertyModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).FilterablePropertyModule);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).FilterablePropertyModule = (global::VaraniumSharp.WinUI.FilterModule.FilterablePropertyModule)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.GroupingPropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "GroupingPropertyModule", "VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).GroupingPropertyModule);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).GroupingPropertyModule = (global::VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.SortablePropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "SortablePropertyModule", "VaraniumSharp.WinUI.SortModule.SortablePropertyModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).SortablePropertyModule);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).SortablePropertyModule = (global::VaraniumSharp.WinUI.SortModule.SortablePropertyModule)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.TopRowContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "TopRowContent", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowContent);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowContent = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.ListContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "ListContent", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).ListContent);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).ListContent = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.MinTopWidth":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "MinTopWidth", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).MinTopWidth);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).MinTopWidth = (int)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.ShapingButtonText":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "ShapingButtonText", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).ShapingButtonText);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.SortRowHeight":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "SortRowHeight", "Microsoft.UI.Xaml.GridLength");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).SortRowHeight);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.TopContentHeight":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "TopContentHeight", "Double");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopContentHeight);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.TopRowBackContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "TopRowBackContent", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowBackContent);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowBackContent = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.TopRowMiddleContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "TopRowMiddleContent", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowMiddleContent);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowMiddleContent = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SortContainer.TopRowVerticalContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SortContainer")) ;
                        xamlMember = new XamlMember(this, "TopRowVerticalContent", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowVerticalContent);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SortContainer)o).TopRowVerticalContent = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.AnimeOverview.AnimeDetails.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeOverview.AnimeDetails")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.AnimeOverview.AnimeOverviewContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeOverview.AnimeDetails)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AnimePoster.AnimePoster.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimePoster.AnimePoster")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SharedContext.AnimeDisplayModelContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimePoster.AnimePoster)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AnimeSynopsis.AnimeSynopsis.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeSynopsis.AnimeSynopsis")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SharedContext.AnimeDisplayModelContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeSynopsis.AnimeSynopsis)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AnimeTitle.AnimeAlternativeTitles.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeTitle.AnimeAlternativeTitles")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SharedContext.AnimeDisplayModelContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeTitle.AnimeAlternativeTitles)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AnimeTitle.AnimeTitle.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeTitle.AnimeTitle")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SharedContext.AnimeDisplayModelContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeTitle.AnimeTitle)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Mapping.AnimeMapping.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Mapping.AnimeMapping")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.Mapping.AnimeMappingContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Mapping.AnimeMapping)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.GroupBox.Header":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.GroupBox")) ;
                        xamlMember = new XamlMember(this, "Header", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.GroupBox)o).Header);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.GroupBox)o).Header = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.GroupBox.BodyContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.GroupBox")) ;
                        xamlMember = new XamlMember(this, "BodyContent", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.GroupBox)o).BodyContent);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.GroupBox)o).BodyContent = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.Queues.QueueList.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Queues.QueueList")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.Queues.QueueListContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Queues.QueueList)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Source":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "Source", "Microsoft.UI.Xaml.Controls.IAnimatedVisualSource");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).Source);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).Source = (global::Microsoft.UI.Xaml.Controls.IAnimatedVisualSource)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.AnimationOptimization":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "AnimationOptimization", "Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).AnimationOptimization);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).AnimationOptimization = (global::Microsoft.UI.Xaml.Controls.PlayerAnimationOptimization)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.AutoPlay":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "AutoPlay", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).AutoPlay);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).AutoPlay = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Diagnostics":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "Diagnostics", "Object");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).Diagnostics);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Duration":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "Duration", "TimeSpan");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).Duration);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.FallbackContent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "FallbackContent", "Microsoft.UI.Xaml.DataTemplate");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).FallbackContent);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).FallbackContent = (global::Microsoft.UI.Xaml.DataTemplate)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.IsAnimatedVisualLoaded":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "IsAnimatedVisualLoaded", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).IsAnimatedVisualLoaded);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.IsPlaying":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "IsPlaying", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).IsPlaying);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.PlaybackRate":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "PlaybackRate", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).PlaybackRate);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).PlaybackRate = (double)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.ProgressObject":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "ProgressObject", "Microsoft.UI.Composition.CompositionObject");
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).ProgressObject);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer.Stretch":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer")) ;
                        xamlMember = new XamlMember(this, "Stretch", "Microsoft.UI.Xaml.Media.Stretch");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).Stretch);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.AnimatedVisualPlayer)o).Stretch = (global::Microsoft.UI.Xaml.Media.Stretch)v);
                        break;
                    }
                case "AnimatedVisuals.Refresh.FrameCount":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("AnimatedVisuals.Refresh")) ;
                        xamlMember = new XamlMember(this, "FrameCount", "Double");
                        xamlMember.Getter = ((o) => ((global::AnimatedVisuals.Refresh)o).FrameCount);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "AnimatedVisuals.Refresh.Framerate":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("AnimatedVisuals.Refresh")) ;
                        xamlMember = new XamlMember(this, "Framerate", "Double");
                        xamlMember.Getter = ((o) => ((global::AnimatedVisuals.Refresh)o).Framerate);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "AnimatedVisuals.Refresh.Duration":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("AnimatedVisuals.Refresh")) ;
                        xamlMember = new XamlMember(this, "Duration", "TimeSpan");
                        xamlMember.Getter = ((o) => ((global::AnimatedVisuals.Refresh)o).Duration);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "AnimatedVisuals.Refresh.Markers":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("AnimatedVisuals.Refresh")) ;
                        xamlMember = new XamlMember(this, "Markers", "System.Collections.Generic.IReadOnlyDictionary`2<String, Double>");
                        xamlMember.Getter = ((o) => ((global::AnimatedVisuals.Refresh)o).Markers);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Queues.QueueView.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Queues.QueueView")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.Queues.QueueContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Queues.QueueView)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.QuickSelect.QuickSelect.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.QuickSelect.QuickSelect")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.QuickSelect.QuickSelectContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.QuickSelect.QuickSelect)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SeasonView.SeasonView.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SeasonView.SeasonView")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SeasonView.SeasonViewContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SeasonView.SeasonView)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SourceLink.SourceLink.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SourceLink.SourceLink")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SourceLink.SourceLinkContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SourceLink.SourceLink)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.RatingLine.ContentTooltip":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.RatingLine")) ;
                        xamlMember = new XamlMember(this, "ContentTooltip", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).ContentTooltip);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).ContentTooltip = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.RatingLine.UserRating":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.RatingLine")) ;
                        xamlMember = new XamlMember(this, "UserRating", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).UserRating);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).UserRating = (double)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.RatingLine.Icon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.RatingLine")) ;
                        xamlMember = new XamlMember(this, "Icon", "Microsoft.UI.Xaml.UIElement");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).Icon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).Icon = (global::Microsoft.UI.Xaml.UIElement)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.RatingLine.DisplayRating":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.RatingLine")) ;
                        xamlMember = new XamlMember(this, "DisplayRating", "Double");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.RatingLine)o).DisplayRating);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.ReviewLine.ContentTooltip":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.ReviewLine")) ;
                        xamlMember = new XamlMember(this, "ContentTooltip", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.ReviewLine)o).ContentTooltip);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.ReviewLine)o).ContentTooltip = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.ReviewLine.UserReview":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.ReviewLine")) ;
                        xamlMember = new XamlMember(this, "UserReview", "String");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.ReviewLine)o).UserReview);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.ReviewLine)o).UserReview = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.ReviewLine.Icon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.ReviewLine")) ;
                        xamlMember = new XamlMember(this, "Icon", "Microsoft.UI.Xaml.UIElement");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.ReviewLine)o).Icon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.ReviewLine)o).Icon = (global::Microsoft.UI.Xaml.UIElement)v);
                        break;
                    }
                case "NorveRix.Controls.UserDetails.UserDetails.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.UserDetails.UserDetails")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.UserDetails.UserDetailsContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.UserDetails.UserDetails)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase.EntriesShapedBy":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase")) ;
                        xamlMember = new XamlMember(this, "EntriesShapedBy", "System.Collections.Generic.List`1<VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry>");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Shared.UiBases.CustomDataDisplayComponentBase)o).EntriesShapedBy);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry.EntryType":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry")) ;
                        xamlMember = new XamlMember(this, "EntryType", "String");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).EntryType);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry.Header":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry")) ;
                        xamlMember = new XamlMember(this, "Header", "String");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).Header);
                        xamlMember.Setter = ((o, v) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).Header = (string)v);
                        break;
                    }
                case "VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry.Identifier":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry")) ;
                        xamlMember = new XamlMember(this, "Identifier", "String");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).Identifier);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry.PropertyName":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry")) ;
                        xamlMember = new XamlMember(this, "PropertyName", "String");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).PropertyName);
                        xamlMember.Setter = ((o, v) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).PropertyName = (string)v);
                        break;
                    }
                case "VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry.Tooltip":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry")) ;
                        xamlMember = new XamlMember(this, "Tooltip", "String");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).Tooltip);
                        xamlMember.Setter = ((o, v) => ((global::VaraniumSharp.WinUI.Shared.ShapingModule.ShapingEntry)o).Tooltip = (string)v);
                        break;
                    }
                case "NorveRix.Controls.WatchStatusView.WatchStatusView.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchStatusView.WatchStatusView")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.WatchStatusView.WatchStatusViewContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchStatusView.WatchStatusView)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Animeography.Animeography.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Animeography.Animeography")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.Animeography.AnimeographyContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Animeography.Animeography)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.CharacterView.CharacterView.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.CharacterView.CharacterView")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.CharacterView.CharacterViewContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.CharacterView.CharacterView)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SeiyuuView.SeiyuuView.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SeiyuuView.SeiyuuView")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SeiyuuView.SeiyuuViewContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SeiyuuView.SeiyuuView)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ApiFeedback.ApiFeedback.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ApiFeedback.ApiFeedback")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ApiFeedback.ApiFeedbackContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ApiFeedback.ApiFeedback)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.CloseableFeedback.FeedbackBase":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.CloseableFeedback")) ;
                        xamlMember = new XamlMember(this, "FeedbackBase", "NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).FeedbackBase);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.CloseableFeedback.FeedbackDetails":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.CloseableFeedback")) ;
                        xamlMember = new XamlMember(this, "FeedbackDetails", "NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.CloseableFeedback");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).FeedbackDetails);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.CloseableFeedback.HasHeader":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.CloseableFeedback")) ;
                        xamlMember = new XamlMember(this, "HasHeader", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).HasHeader);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).HasHeader = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.CloseableFeedback.HasIcon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.CloseableFeedback")) ;
                        xamlMember = new XamlMember(this, "HasIcon", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).HasIcon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).HasIcon = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.CloseableFeedback.Icon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.CloseableFeedback")) ;
                        xamlMember = new XamlMember(this, "Icon", "Microsoft.UI.Xaml.Media.ImageSource");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).Icon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.CloseableFeedback)o).Icon = (global::Microsoft.UI.Xaml.Media.ImageSource)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar")) ;
                        xamlMember = new XamlMember(this, "IsIndeterminate", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).IsIndeterminate);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).IsIndeterminate = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar")) ;
                        xamlMember = new XamlMember(this, "ShowError", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).ShowError);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).ShowError = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar")) ;
                        xamlMember = new XamlMember(this, "ShowPaused", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).ShowPaused);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).ShowPaused = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar")) ;
                        xamlMember = new XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressBar)o).TemplateSettings);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.ProgressFeedback.FeedbackBase":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.ProgressFeedback")) ;
                        xamlMember = new XamlMember(this, "FeedbackBase", "NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).FeedbackBase);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.ProgressFeedback.HasHeader":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.ProgressFeedback")) ;
                        xamlMember = new XamlMember(this, "HasHeader", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).HasHeader);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).HasHeader = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.ProgressFeedback.HasIcon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.ProgressFeedback")) ;
                        xamlMember = new XamlMember(this, "HasIcon", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).HasIcon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).HasIcon = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.ProgressFeedback.Icon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.ProgressFeedback")) ;
                        xamlMember = new XamlMember(this, "Icon", "Microsoft.UI.Xaml.Media.ImageSource");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).Icon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).Icon = (global::Microsoft.UI.Xaml.Media.ImageSource)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.ProgressFeedback.ProgressDetails":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.ProgressFeedback")) ;
                        xamlMember = new XamlMember(this, "ProgressDetails", "NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.ProgressFeedback");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.ProgressFeedback)o).ProgressDetails);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.TimedFeedback.DisplayTime":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.TimedFeedback")) ;
                        xamlMember = new XamlMember(this, "DisplayTime", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).DisplayTime);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.TimedFeedback.FeedbackBase":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.TimedFeedback")) ;
                        xamlMember = new XamlMember(this, "FeedbackBase", "NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.FeedbackBase");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).FeedbackBase);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.TimedFeedback.FeedbackDetails":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.TimedFeedback")) ;
                        xamlMember = new XamlMember(this, "FeedbackDetails", "NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.TimedFeedback");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).FeedbackDetails);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).FeedbackDetails = (global::NorveRix.Management.Managers.FeedbackManager.FeedbackEntries.TimedFeedback)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.TimedFeedback.HasHeader":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.TimedFeedback")) ;
                        xamlMember = new XamlMember(this, "HasHeader", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).HasHeader);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).HasHeader = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.TimedFeedback.HasIcon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.TimedFeedback")) ;
                        xamlMember = new XamlMember(this, "HasIcon", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).HasIcon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).HasIcon = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Controls.TimedFeedback.Icon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Controls.TimedFeedback")) ;
                        xamlMember = new XamlMember(this, "Icon", "Microsoft.UI.Xaml.Media.ImageSource");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).Icon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Feedback.Controls.TimedFeedback)o).Icon = (global::Microsoft.UI.Xaml.Media.ImageSource)v);
                        break;
                    }
                case "NorveRix.Controls.Feedback.Feedback.FeedbackManager":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Feedback.Feedback")) ;
                        xamlMember = new XamlMember(this, "FeedbackManager", "NorveRix.Management.Interfaces.Managers.IFeedbackManager");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Feedback.Feedback)o).FeedbackManager);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.StorageFeedback.StorageFeedback.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.StorageFeedback.StorageFeedback")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.StorageFeedback.StorageFeedbackContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.StorageFeedback.StorageFeedback)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItems.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItems")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItemsContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.BlacklistItems.BlacklistItems)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.Blacklist.BlacklistManager.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.Blacklist.BlacklistManager")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsFiles.Blacklist.BlacklistManagerContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.Blacklist.BlacklistManager)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler.EnableControls":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler")) ;
                        xamlMember = new XamlMember(this, "EnableControls", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler)o).EnableControls);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler.Feedback":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler")) ;
                        xamlMember = new XamlMember(this, "Feedback", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler)o).Feedback);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler.OpenAccelerator":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler")) ;
                        xamlMember = new XamlMember(this, "OpenAccelerator", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler)o).OpenAccelerator);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler)o).OpenAccelerator = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler.OpenNyaa":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler")) ;
                        xamlMember = new XamlMember(this, "OpenNyaa", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler)o).OpenNyaa);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.AvDumpHandler)o).OpenNyaa = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase.ButtonEnabled":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase")) ;
                        xamlMember = new XamlMember(this, "ButtonEnabled", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase)o).ButtonEnabled);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase.ButtonIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase")) ;
                        xamlMember = new XamlMember(this, "ButtonIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase)o).ButtonIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase.ButtonWidth":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase")) ;
                        xamlMember = new XamlMember(this, "ButtonWidth", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ErrorButtonBase)o).ButtonWidth);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton.ButtonIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton")) ;
                        xamlMember = new XamlMember(this, "ButtonIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton)o).ButtonIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton.ButtonWidth":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton")) ;
                        xamlMember = new XamlMember(this, "ButtonWidth", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.ClearButton)o).ButtonWidth);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.GeneralErrorHandler.Buttons":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.GeneralErrorHandler")) ;
                        xamlMember = new XamlMember(this, "Buttons", "NorveRix.Controls.Interfaces.Files.IErrorHandlerButton[]");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers.GeneralErrorHandler)o).Buttons);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Interfaces.Files.IErrorHandlerButton.ButtonIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Interfaces.Files.IErrorHandlerButton")) ;
                        xamlMember = new XamlMember(this, "ButtonIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Interfaces.Files.IErrorHandlerButton)o).ButtonIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase.Ticket":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase")) ;
                        xamlMember = new XamlMember(this, "Ticket", "NorveRix.Models.FileProcessing.ProcessingTicket");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ImportDetailsBase)o).Ticket);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails.AnidbFileDetails":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails")) ;
                        xamlMember = new XamlMember(this, "AnidbFileDetails", "NorveRix.Models.FileProcessing.Payloads.Components.AnidbImportFileDetails");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails)o).AnidbFileDetails);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails.EnableHyperLink":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails")) ;
                        xamlMember = new XamlMember(this, "EnableHyperLink", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.AnidbDetails)o).EnableHyperLink);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails.FileAddPayload":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails")) ;
                        xamlMember = new XamlMember(this, "FileAddPayload", "NorveRix.Models.Interfaces.IFileAddPayload");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails)o).FileAddPayload);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails.FingerprintPayload":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails")) ;
                        xamlMember = new XamlMember(this, "FingerprintPayload", "NorveRix.Models.Interfaces.IFingerprintPayload");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.FileDetails)o).FingerprintPayload);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails.EnableHyperLink":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails")) ;
                        xamlMember = new XamlMember(this, "EnableHyperLink", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails)o).EnableHyperLink);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails.ProviderAnimeDetails":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails")) ;
                        xamlMember = new XamlMember(this, "ProviderAnimeDetails", "NorveRix.Models.FileProcessing.Payloads.Components.ProviderAnimeDetails");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails)o).ProviderAnimeDetails);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails.ProviderEpisode":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails")) ;
                        xamlMember = new XamlMember(this, "ProviderEpisode", "System.Nullable`1<Int32>");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.ProviderDetails)o).ProviderEpisode);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.TargetDetails.Target":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.TargetDetails")) ;
                        xamlMember = new XamlMember(this, "Target", "NorveRix.Models.FileProcessing.Payloads.Components.TargetDetails");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.Feedback.TargetDetails)o).Target);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.FileImportLog.SelectedTicket":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.FileImportLog")) ;
                        xamlMember = new XamlMember(this, "SelectedTicket", "NorveRix.Models.FileProcessing.ProcessingTicket");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.FileImportLog)o).SelectedTicket);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.TooltipGroupBox.Header":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.TooltipGroupBox")) ;
                        xamlMember = new XamlMember(this, "Header", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.TooltipGroupBox)o).Header);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.TooltipGroupBox)o).Header = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.TooltipGroupBox.ToolTipBody":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.TooltipGroupBox")) ;
                        xamlMember = new XamlMember(this, "ToolTipBody", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.TooltipGroupBox)o).ToolTipBody);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.TooltipGroupBox)o).ToolTipBody = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewer.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewer")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewerContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.ImportFlow.ImportTicketViewer)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.Roots.RootManagement.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.Roots.RootManagement")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsFiles.Roots.RootManagementContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.Roots.RootManagement)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ImageIcon.Source":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ImageIcon")) ;
                        xamlMember = new XamlMember(this, "Source", "Microsoft.UI.Xaml.Media.ImageSource");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ImageIcon)o).Source);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ImageIcon)o).Source = (global::Microsoft.UI.Xaml.Media.ImageSource)v);
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.Tokens.TokenMonitor.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.Tokens.TokenMonitor")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsFiles.Tokens.TokenMonitorContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.Tokens.TokenMonitor)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsFiles.UserFiles.UserFiles.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsFiles.UserFiles.UserFiles")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsFiles.UserFiles.UserFilesContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsFiles.UserFiles.UserFiles)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.SplitButton.Flyout":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SplitButton")) ;
                        xamlMember = new XamlMember(this, "Flyout", "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.SplitButton)o).Flyout);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.SplitButton)o).Flyout = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.SplitButton.Command":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SplitButton")) ;
                        xamlMember = new XamlMember(this, "Command", "System.Windows.Input.ICommand");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.SplitButton)o).Command);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.SplitButton)o).Command = (global::System.Windows.Input.ICommand)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.SplitButton.CommandParameter":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SplitButton")) ;
                        xamlMember = new XamlMember(this, "CommandParameter", "Object");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.SplitButton)o).CommandParameter);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.SplitButton)o).CommandParameter = (object)v);
                        break;
                    }
                case "NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControl.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControl")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControlContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsMediaPlayback.MediaPlayerControl)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsMediaPlayback.Playlist.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsMediaPlayback.Playlist")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsMediaPlayback.PlaylistContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsMediaPlayback.Playlist)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsIndeterminate":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing")) ;
                        xamlMember = new XamlMember(this, "IsIndeterminate", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).IsIndeterminate);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).IsIndeterminate = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Value":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing")) ;
                        xamlMember = new XamlMember(this, "Value", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).Value);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).Value = (double)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsActive":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing")) ;
                        xamlMember = new XamlMember(this, "IsActive", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).IsActive);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).IsActive = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Maximum":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing")) ;
                        xamlMember = new XamlMember(this, "Maximum", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).Maximum);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).Maximum = (double)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Minimum":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing")) ;
                        xamlMember = new XamlMember(this, "Minimum", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).Minimum);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).Minimum = (double)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.ProgressRing.TemplateSettings":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing")) ;
                        xamlMember = new XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings");
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.ProgressRing)o).TemplateSettings);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AnimeSearch.SearchBox.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeSearch.SearchBox")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Management.Interfaces.Managers.ISearchManager");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeSearch.SearchBox)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AnimeSearch.SearchResults.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AnimeSearch.SearchResults")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.AnimeSearch.SearchResultsContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AnimeSearch.SearchResults)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SettingBlock.HeadingText":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SettingBlock")) ;
                        xamlMember = new XamlMember(this, "HeadingText", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SettingBlock)o).HeadingText);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SettingBlock)o).HeadingText = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SettingBlock.DetailText":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SettingBlock")) ;
                        xamlMember = new XamlMember(this, "DetailText", "Microsoft.UI.Xaml.UIElement");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SettingBlock)o).DetailText);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SettingBlock)o).DetailText = (global::Microsoft.UI.Xaml.UIElement)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SettingBlock.SettingControls":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SettingBlock")) ;
                        xamlMember = new XamlMember(this, "SettingControls", "Microsoft.UI.Xaml.Controls.Grid");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SettingBlock)o).SettingControls);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SettingBlock)o).SettingControls = (global::Microsoft.UI.Xaml.Controls.Grid)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.AddToList":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "AddToList", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).AddToList);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).AddToList = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.ConfigurationChanged":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "ConfigurationChanged", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).ConfigurationChanged);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).ConfigurationChanged = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.CredentialsProvided":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "CredentialsProvided", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).CredentialsProvided);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.LoginEnabled":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "LoginEnabled", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).LoginEnabled);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).LoginEnabled = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.ObscuredPassword":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "ObscuredPassword", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).ObscuredPassword);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).ObscuredPassword = (string)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.ShowInputBoxes":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "ShowInputBoxes", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).ShowInputBoxes);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.ShowSettings":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "ShowSettings", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).ShowSettings);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.SyncFiles":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "SyncFiles", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).SyncFiles);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).SyncFiles = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.UdpAssistant":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "UdpAssistant", "NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).UdpAssistant);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).UdpAssistant = (global::NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbCredentials.Username":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbCredentials")) ;
                        xamlMember = new XamlMember(this, "Username", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).Username);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbCredentials)o).Username = (string)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials.GenerateAvDump":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials")) ;
                        xamlMember = new XamlMember(this, "GenerateAvDump", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).GenerateAvDump);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).GenerateAvDump = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials.InputEnabled":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials")) ;
                        xamlMember = new XamlMember(this, "InputEnabled", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).InputEnabled);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).InputEnabled = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials.ObscuredPassword":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials")) ;
                        xamlMember = new XamlMember(this, "ObscuredPassword", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).ObscuredPassword);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).ObscuredPassword = (string)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials.SaveEnabled":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials")) ;
                        xamlMember = new XamlMember(this, "SaveEnabled", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).SaveEnabled);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).SaveEnabled = (bool)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials.UdpAssistant":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials")) ;
                        xamlMember = new XamlMember(this, "UdpAssistant", "NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).UdpAssistant);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).UdpAssistant = (global::NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials.Username":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials")) ;
                        xamlMember = new XamlMember(this, "Username", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).Username);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.AnidbUdpCredentials)o).Username = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SettingHeader.HeaderIcon":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SettingHeader")) ;
                        xamlMember = new XamlMember(this, "HeaderIcon", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SettingHeader)o).HeaderIcon);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SettingHeader)o).HeaderIcon = (global::Microsoft.UI.Xaml.Controls.Symbol)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.SettingHeader.HeaderText":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.SettingHeader")) ;
                        xamlMember = new XamlMember(this, "HeaderText", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.SettingHeader)o).HeaderText);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.SettingHeader)o).HeaderText = (string)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetwork.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetwork")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Management.Interfaces.Managers.IXeTokenManager");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetwork)o).Context);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetwork)o).Context = (global::NorveRix.Management.Interfaces.Managers.IXeTokenManager)v);
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Management.Interfaces.Managers.IXeTokenManager");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication.UdpAssistant":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication")) ;
                        xamlMember = new XamlMember(this, "UdpAssistant", "NorveRix.Management.Interfaces.Assistants.IAnidbUdpAssistant");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.AuthenticationSettings.MisakaNetworkAuthentication)o).UdpAssistant);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.CacheStatistics.CacheStatistics.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.CacheStatistics.CacheStatistics")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.CacheStatistics.CacheStatistics)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.CacheStatistics.CacheStatistics.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.CacheStatistics.CacheStatistics")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.CacheStatistics.CacheStatistics)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.CacheStatistics.CacheStatistics.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.CacheStatistics.CacheStatistics")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.CacheStatistics.CacheStatistics)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.CacheStatistics.CacheStatistics.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.CacheStatistics.CacheStatistics")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.CacheStatistics.CacheStatistics)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.CacheStatistics.CacheStatistics.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.CacheStatistics.CacheStatistics")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.CacheStatistics.CacheStatistics)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.GeneralSettings.ProviderSettings.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.GeneralSettings.ProviderSettings")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Settings.Interfaces.Provider.IProviderManager");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.GeneralSettings.ProviderSettings)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.GeneralSettings.ProviderSettings.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.GeneralSettings.ProviderSettings")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.GeneralSettings.ProviderSettings)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.GeneralSettings.ProviderSettings.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.GeneralSettings.ProviderSettings")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.GeneralSettings.ProviderSettings)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.GeneralSettings.ProviderSettings.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.GeneralSettings.ProviderSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.GeneralSettings.ProviderSettings)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.GeneralSettings.ProviderSettings.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.GeneralSettings.ProviderSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.GeneralSettings.ProviderSettings)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.GeneralSettings.ProviderSettings.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.GeneralSettings.ProviderSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.GeneralSettings.ProviderSettings)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics.ImageManager":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics")) ;
                        xamlMember = new XamlMember(this, "ImageManager", "NorveRix.Management.Interfaces.Managers.IImageManager");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)o).ImageManager);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ImageStorageStatistics.ImageStorageStatistics)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.IndexSettings.IndexSettings.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.IndexSettings.IndexSettings")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.IndexSettings.IndexSettings)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.IndexSettings.IndexSettings.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.IndexSettings.IndexSettings")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.IndexSettings.IndexSettings)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.IndexSettings.IndexSettings.IndexManagers":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.IndexSettings.IndexSettings")) ;
                        xamlMember = new XamlMember(this, "IndexManagers", "System.Collections.ObjectModel.ObservableCollection`1<NorveRix.Management.Interfaces.Managers.IIndexManager>");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.IndexSettings.IndexSettings)o).IndexManagers);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.BackgroundProcessing":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "BackgroundProcessing", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).BackgroundProcessing);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.CanOptimize":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "CanOptimize", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).CanOptimize);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.CanRebuild":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "CanRebuild", "Boolean");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).CanRebuild);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.DataType":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "DataType", "NorveRix.Models.Enumerations.DataTypes");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).DataType);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.IndexDescription":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "IndexDescription", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).IndexDescription);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.IndexName":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "IndexName", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).IndexName);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.ItemsAddedSinceLastOptimization":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "ItemsAddedSinceLastOptimization", "Int64");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).ItemsAddedSinceLastOptimization);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastAddedEntry":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastAddedEntry", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastAddedEntry);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastIndexOptimization":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastIndexOptimization", "System.DateTime");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastIndexOptimization);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastItemAddedDate":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastItemAddedDate", "System.DateTime");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastItemAddedDate);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastOptimizationDuration":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastOptimizationDuration", "TimeSpan");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastOptimizationDuration);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastRebuild":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastRebuild", "System.DateTime");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastRebuild);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastRebuildDuration":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastRebuildDuration", "TimeSpan");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastRebuildDuration);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastSearch":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastSearch", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastSearch);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastSearchDuration":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastSearchDuration", "TimeSpan");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastSearchDuration);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.LastSearchResults":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "LastSearchResults", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).LastSearchResults);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.Provider":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "Provider", "NorveRix.Models.Enumerations.DataProviders");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).Provider);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Management.Interfaces.Managers.IIndexManager.Status":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Management.Interfaces.Managers.IIndexManager")) ;
                        xamlMember = new XamlMember(this, "Status", "NorveRix.Management.Managers.Indexing.Base.IndexStatus");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Management.Interfaces.Managers.IIndexManager)o).Status);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.IndexSettings.IndexSettings.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.IndexSettings.IndexSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.IndexSettings.IndexSettings)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.IndexSettings.IndexSettings.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.IndexSettings.IndexSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.IndexSettings.IndexSettings)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.IndexSettings.IndexSettings.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.IndexSettings.IndexSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.IndexSettings.IndexSettings)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.JsonSettings.JsonSettingsContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.LogLevels":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "LogLevels", "System.Collections.Generic.List`1<String>");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).LogLevels);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.JsonSettings.JsonSettings.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.JsonSettings.JsonSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.JsonSettings.JsonSettings)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.HistoryMaintenance.HistoryContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.HistoryMaintenance")) ;
                        xamlMember = new XamlMember(this, "HistoryContext", "NorveRix.Controls.Maintenance.HistoryMaintenanceContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.HistoryMaintenance)o).HistoryContext);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Maintenance.HistoryMaintenance)o).HistoryContext = (global::NorveRix.Controls.Maintenance.HistoryMaintenanceContext)v);
                        break;
                    }
                case "NorveRix.Controls.Maintenance.LayoutMaintenance.LayoutContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.LayoutMaintenance")) ;
                        xamlMember = new XamlMember(this, "LayoutContext", "NorveRix.Controls.Maintenance.LayoutMaintenanceContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.LayoutMaintenance)o).LayoutContext);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Maintenance.LayoutMaintenance)o).LayoutContext = (global::NorveRix.Controls.Maintenance.LayoutMaintenanceContext)v);
                        break;
                    }
                case "NorveRix.Controls.Maintenance.UserDataMaintenance.UserDataContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.UserDataMaintenance")) ;
                        xamlMember = new XamlMember(this, "UserDataContext", "NorveRix.Controls.Maintenance.UserDataMaintenanceContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.UserDataMaintenance)o).UserDataContext);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Maintenance.UserDataMaintenance)o).UserDataContext = (global::NorveRix.Controls.Maintenance.UserDataMaintenanceContext)v);
                        break;
                    }
                case "NorveRix.Controls.Maintenance.QueueMigration.QueueMigrationContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.QueueMigration")) ;
                        xamlMember = new XamlMember(this, "QueueMigrationContext", "NorveRix.Controls.Maintenance.QueueMigrationContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.QueueMigration)o).QueueMigrationContext);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.Maintenance.QueueMigration)o).QueueMigrationContext = (global::NorveRix.Controls.Maintenance.QueueMigrationContext)v);
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.HistoryMaintenanceContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "HistoryMaintenanceContext", "NorveRix.Controls.Maintenance.HistoryMaintenanceContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).HistoryMaintenanceContext);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.LayoutMaintenanceContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "LayoutMaintenanceContext", "NorveRix.Controls.Maintenance.LayoutMaintenanceContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).LayoutMaintenanceContext);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.QueueMigrationContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "QueueMigrationContext", "NorveRix.Controls.Maintenance.QueueMigrationContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).QueueMigrationContext);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.Maintenance.MaintenanceSettings.UserDataMaintenanceContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.Maintenance.MaintenanceSettings")) ;
                        xamlMember = new XamlMember(this, "UserDataMaintenanceContext", "NorveRix.Controls.Maintenance.UserDataMaintenanceContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.Maintenance.MaintenanceSettings)o).UserDataMaintenanceContext);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.MediaPlayback.MediaPlaybackSettings.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.MediaPlayback.MediaPlaybackSettings")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.MediaPlayback.MediaPlaybackSettingsContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.MediaPlayback.MediaPlaybackSettings.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.MediaPlayback.MediaPlaybackSettings")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.MediaPlayback.MediaPlaybackSettings.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.MediaPlayback.MediaPlaybackSettings")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.MediaPlayback.MediaPlaybackSettings.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.MediaPlayback.MediaPlaybackSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.MediaPlayback.MediaPlaybackSettings.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.MediaPlayback.MediaPlaybackSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.MediaPlayback.MediaPlaybackSettings.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.MediaPlayback.MediaPlaybackSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.MediaPlayback.MediaPlaybackSettings)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.PerformanceBlock.DetailText":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.PerformanceBlock")) ;
                        xamlMember = new XamlMember(this, "DetailText", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.PerformanceBlock)o).DetailText);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.PerformanceBlock)o).DetailText = (string)v);
                        break;
                    }
                case "NorveRix.Controls.SharedControls.PerformanceBlock.HeaderText":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.PerformanceBlock")) ;
                        xamlMember = new XamlMember(this, "HeaderText", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.PerformanceBlock)o).HeaderText);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.SharedControls.PerformanceBlock)o).HeaderText = (string)v);
                        break;
                    }
                case "NorveRix.Controls.PerformanceSettings.PerformanceSettings.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.PerformanceSettings.PerformanceSettings")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.PerformanceSettings.PerformanceSettingsContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.PerformanceSettings.PerformanceSettings.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.PerformanceSettings.PerformanceSettings")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.PerformanceSettings.PerformanceSettings.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.PerformanceSettings.PerformanceSettings")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.PerformanceSettings.PerformanceSettings.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.PerformanceSettings.PerformanceSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.PerformanceSettings.PerformanceSettings.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.PerformanceSettings.PerformanceSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.PerformanceSettings.PerformanceSettings.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.PerformanceSettings.PerformanceSettings")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.PerformanceSettings.PerformanceSettings)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchTargetSettings.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchTargetSettings")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.WatchHistory.WatchSettingContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchTargetSettings)o).Context);
                        xamlMember.Setter = ((o, v) => ((global::NorveRix.Controls.WatchHistory.WatchTargetSettings)o).Context = (global::NorveRix.Controls.WatchHistory.WatchSettingContext)v);
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchDetails.ControlIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchDetails")) ;
                        xamlMember = new XamlMember(this, "ControlIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchDetails)o).ControlIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchDetails.ControlTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchDetails")) ;
                        xamlMember = new XamlMember(this, "ControlTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchDetails)o).ControlTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchDetails.NavigationEntryIndex":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchDetails")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryIndex", "Int32");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchDetails)o).NavigationEntryIndex);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchDetails.NavigationEntryTitle":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchDetails")) ;
                        xamlMember = new XamlMember(this, "NavigationEntryTitle", "String");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchDetails)o).NavigationEntryTitle);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchDetails.NavigationGlyph":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchDetails")) ;
                        xamlMember = new XamlMember(this, "NavigationGlyph", "Microsoft.UI.Xaml.Controls.Symbol");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchDetails)o).NavigationGlyph);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.WatchHistory.WatchDetails.WatchSettingContext":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.WatchHistory.WatchDetails")) ;
                        xamlMember = new XamlMember(this, "WatchSettingContext", "NorveRix.Controls.WatchHistory.WatchSettingContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.WatchHistory.WatchDetails)o).WatchSettingContext);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessions.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessions")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessionContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsWatchData.WatchSessions.WatchSessions)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.SharedControls.HistoryRapidNavigation.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.SharedControls.HistoryRapidNavigation")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.SharedContext.HistoryNavigationModule");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.SharedControls.HistoryRapidNavigation)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistory.Context":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistory")) ;
                        xamlMember = new XamlMember(this, "Context", "NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistoryContext");
                        xamlMember.Getter = ((o) => ((global::NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory.WeeklyWatchHistory)o).Context);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.MaxRating":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "MaxRating", "Int32");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).MaxRating);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).MaxRating = (int)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.Value":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "Value", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).Value);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).Value = (double)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.Caption":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "Caption", "String");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).Caption);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).Caption = (string)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.InitialSetValue":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "InitialSetValue", "Int32");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).InitialSetValue);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).InitialSetValue = (int)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.IsClearEnabled":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "IsClearEnabled", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).IsClearEnabled);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).IsClearEnabled = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.IsReadOnly":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "IsReadOnly", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).IsReadOnly);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).IsReadOnly = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.ItemInfo":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "ItemInfo", "Microsoft.UI.Xaml.Controls.RatingItemInfo");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).ItemInfo);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).ItemInfo = (global::Microsoft.UI.Xaml.Controls.RatingItemInfo)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.RatingControl.PlaceholderValue":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RatingControl")) ;
                        xamlMember = new XamlMember(this, "PlaceholderValue", "Double");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).PlaceholderValue);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.RatingControl)o).PlaceholderValue = (double)v);
                        break;
                    }
                case "VaraniumSharp.WinUI.SortModule.SortControl.SortablePropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.SortModule.SortControl")) ;
                        xamlMember = new XamlMember(this, "SortablePropertyModule", "VaraniumSharp.WinUI.SortModule.SortablePropertyModule");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.SortModule.SortControl)o).SortablePropertyModule);
                        xamlMember.Setter = ((o, v) => ((global::VaraniumSharp.WinUI.SortModule.SortControl)o).SortablePropertyModule = (global::VaraniumSharp.WinUI.SortModule.SortablePropertyModule)v);
                        break;
                    }
                case "VaraniumSharp.WinUI.SortModule.SortControl.ControlHelper":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.SortModule.SortControl")) ;
                        xamlMember = new XamlMember(this, "ControlHelper", "VaraniumSharp.WinUI.Shared.ShapingControlHelper.ShapingControlHelper`2<VaraniumSharp.WinUI.SortModule.SortablePropertyModule, VaraniumSharp.WinUI.SortModule.SortablePropertyAttribute>");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.SortModule.SortControl)o).ControlHelper);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "VaraniumSharp.WinUI.GroupModule.GroupControl.GroupingPropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.GroupModule.GroupControl")) ;
                        xamlMember = new XamlMember(this, "GroupingPropertyModule", "VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.GroupModule.GroupControl)o).GroupingPropertyModule);
                        xamlMember.Setter = ((o, v) => ((global::VaraniumSharp.WinUI.GroupModule.GroupControl)o).GroupingPropertyModule = (global::VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule)v);
                        break;
                    }
                case "VaraniumSharp.WinUI.GroupModule.GroupControl.ControlHelper":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.GroupModule.GroupControl")) ;
                        xamlMember = new XamlMember(this, "ControlHelper", "VaraniumSharp.WinUI.Shared.ShapingControlHelper.ShapingControlHelper`2<VaraniumSharp.WinUI.GroupModule.GroupingPropertyModule, VaraniumSharp.WinUI.GroupModule.GroupingPropertyAttribute>");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.GroupModule.GroupControl)o).ControlHelper);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "VaraniumSharp.WinUI.FilterModule.FilterControl.FilterablePropertyModule":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("VaraniumSharp.WinUI.FilterModule.FilterControl")) ;
                        xamlMember = new XamlMember(this, "FilterablePropertyModule", "VaraniumSharp.WinUI.FilterModule.FilterablePropertyModule");
                        xamlMember.Getter = ((o) => ((global::VaraniumSharp.WinUI.FilterModule.FilterControl)o).FilterablePropertyModule);
                        xamlMember.Setter = ((o, v) => ((global::VaraniumSharp.WinUI.FilterModule.FilterControl)o).FilterablePropertyModule = (global::VaraniumSharp.WinUI.FilterModule.FilterablePropertyModule)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).Children);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "Content", "Object");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).Content);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).Content = (object)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "Depth", "Int32");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).Depth);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "HasChildren", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).HasChildren);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "HasUnrealizedChildren", "Boolean");
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).HasUnrealizedChildren);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).HasUnrealizedChildren = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "IsExpanded", "Boolean");
                        xamlMember.SetIsDependencyProperty();
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).IsExpanded);
                        xamlMember.Setter = ((o, v) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).IsExpanded = (bool)v);
                        break;
                    }
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                    {
                        _ = ((XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode")) ;
                        xamlMember = new XamlMember(this, "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                        xamlMember.Getter = ((o) => ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)o).Parent);
                        xamlMember.SetIsReadOnly();
                        break;
                    }
            }
            return xamlMember;
        }
    }
}

#pragma warning restore 612, 618
#pragma warning restore 8073
#pragma warning restore 649
#pragma warning restore 169
#pragma warning restore 8618
#pragma warning restore CS0108
#pragma warning restore CS0114
