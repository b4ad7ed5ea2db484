namespace NorveRix.Controls.ControlsFiles.ImportFlow
{

    /// <summary>
    /// Resource dictionary holding the templates used by the import flow
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ImportFlowResourceDictionary: global::Microsoft.UI.Xaml.ResourceDictionary
    {

        /// <summary>
        /// ImportFlowResourceDictionary
        /// </summary>
        public ImportFlowResourceDictionary()
        {
            // Loads the XAML; without this call the dictionary stays empty and its x:Bind
            // templates never exist.
            this.InitializeComponent();
        }
    }
}
