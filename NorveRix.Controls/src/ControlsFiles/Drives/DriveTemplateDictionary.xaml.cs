/*
 * A WinUI resource dictionary whose constructor only loads the resources declared in its paired
 * XAML markup.
 */
namespace NorveRix.Controls.ControlsFiles.Drives
{
    /// <summary>
    /// DriveTemplateDictionary
    /// </summary>
    public partial class DriveTemplateDictionary : global::Microsoft.UI.Xaml.ResourceDictionary
    {
        /// <summary>
        /// DriveTemplateDictionary
        /// </summary>
        public DriveTemplateDictionary()
        {
            // Without this call the dictionary stays empty and none of its markup resources can be
            // found.
            InitializeComponent();
        }
    }
}
