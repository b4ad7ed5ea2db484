/*
 * Defines a WinUI resource dictionary whose constructor loads the resources declared in its paired
 * XAML markup.
 */
namespace NorveRix.Controls.ControlsFiles.BlacklistItems
{
    /// <summary>
    /// BlacklistItemResourceDictionary.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public partial class BlacklistItemResourceDictionary : global::Microsoft.UI.Xaml.ResourceDictionary
    {
        /// <summary>
        /// BlacklistItemResourceDictionary
        /// </summary>
        public BlacklistItemResourceDictionary()
        {
            // Loads the XAML-declared entries when the dictionary is constructed; without this
            // call none of them would be available from the dictionary.
            InitializeComponent();
        }
    }
}
