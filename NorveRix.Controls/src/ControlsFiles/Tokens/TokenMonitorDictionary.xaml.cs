namespace NorveRix.Controls.ControlsFiles.Tokens
{
    /// <summary>
    /// TokenMonitorDictionary
    /// </summary>
    public partial class TokenMonitorDictionary : global::Microsoft.UI.Xaml.ResourceDictionary
    {
        /// <summary>
        /// TokenMonitorDictionary
        /// </summary>
        public TokenMonitorDictionary()
        {
            // Loads the XAML so TokenTemplate and its compiled x:Bind bindings exist.
            InitializeComponent();
        }
    }
}
