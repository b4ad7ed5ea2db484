/*
 * Settings page control for performance options. It exposes the title, ordering indexes and
 * navigation glyph that the setting pane uses to place it, plus the context its XAML binds to.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using VaraniumSharp.WinUI.Interfaces.SettingPane;

namespace NorveRix.Controls.PerformanceSettings;

[ExcludeFromCodeCoverage]
public sealed partial class PerformanceSettings : UserControl, ISettingControl
{
	public PerformanceSettings(PerformanceSettingsContext performanceSettingsContext)
	{
		// Context is assigned before InitializeComponent so it is already available while the XAML
		// loads.
		Context = performanceSettingsContext;

		this.InitializeComponent();
	}

	public PerformanceSettingsContext Context { get; }

	public int ControlIndex => 0;

	public string ControlTitle => "Performance";

	public int NavigationEntryIndex => 9;

	public string NavigationEntryTitle => ConfigurationCategories.Performance;

	public Symbol NavigationGlyph => (Symbol)0xE143;
}
