namespace NorveRix.Controls.ImageStorageStatistics
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public sealed partial class ImageStorageStatistics : global::Microsoft.UI.Xaml.Controls.UserControl, global::VaraniumSharp.WinUI.Interfaces.SettingPane.ISettingControl
    {
        public ImageStorageStatistics(global::NorveRix.Management.Interfaces.Managers.IImageManager imageManager)
        {
            ImageManager = imageManager;
            InitializeComponent();
        }
        public int ControlIndex => 2;
        public string ControlTitle => "Image Storage";

        public global::NorveRix.Management.Interfaces.Managers.IImageManager ImageManager { get; }

        public int NavigationEntryIndex => 11;

        public string NavigationEntryTitle => global::NorveRix.Models.Enumerations.ConfigurationCategories.Storage;
        public global::Microsoft.UI.Xaml.Controls.Symbol NavigationGlyph => global::Microsoft.UI.Xaml.Controls.Symbol.Pictures;
    }
}
