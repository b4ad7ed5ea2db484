/*
 * Settings-pane control for JSON configuration that keeps the supplied context and reports a fixed
 * title, ordering indexes and glyph through ISettingControl.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.WinUI.Interfaces.SettingPane;

namespace NorveRix.Controls.JsonSettings
{
    [ExcludeFromCodeCoverage]
    public sealed partial class JsonSettings : UserControl, ISettingControl
    {
        public JsonSettings(JsonSettingsContext settingsContext)
        {
            // Builds the XAML-defined content before the context is stored.
            InitializeComponent();
            Context = settingsContext;
        }

        /// <summary>
        /// Evaluated once per instance, so every read returns the same list reference.
        /// </summary>
        public List<string> LogLevels { get; } = global::NorveRix.Models.Enumerations.LogLevels.AllLevels;

        public JsonSettingsContext Context { get; }

        public int ControlIndex => 0;

        public string ControlTitle => "JSON Configuration";

        public int NavigationEntryIndex => 12;

        public string NavigationEntryTitle => ConfigurationCategories.JsonConfiguration;

        public Symbol NavigationGlyph => Symbol.Admin;
    }
}
