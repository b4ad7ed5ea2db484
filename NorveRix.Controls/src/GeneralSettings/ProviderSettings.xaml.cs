namespace NorveRix.Controls.GeneralSettings
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public sealed partial class ProviderSettings : global::Microsoft.UI.Xaml.Controls.UserControl, global::VaraniumSharp.WinUI.Interfaces.SettingPane.ISettingControl
    {
        public ProviderSettings(global::NorveRix.Settings.Interfaces.Provider.IProviderManager providerManager)
        {
            InitializeComponent();
            Context = providerManager;
        }

        public global::NorveRix.Settings.Interfaces.Provider.IProviderManager Context { get; }
        public int ControlIndex => 0;
        public string ControlTitle => "Provider";
        public int NavigationEntryIndex => 0;

        public string NavigationEntryTitle => global::NorveRix.Models.Enumerations.ConfigurationCategories.General;
        public global::Microsoft.UI.Xaml.Controls.Symbol NavigationGlyph => global::Microsoft.UI.Xaml.Controls.Symbol.Home;
    }
}
