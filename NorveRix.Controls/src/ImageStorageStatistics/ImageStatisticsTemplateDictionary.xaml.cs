/*
 * Defines a resource dictionary backed by XAML markup, so creating it from code loads the
 * resources that markup declares.
 */
namespace NorveRix.Controls.ImageStorageStatistics
{
    using global::Microsoft.UI.Xaml;

    /// <summary>
    /// ImageStatisticsTemplateDictionary
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class ImageStatisticsTemplateDictionary : ResourceDictionary
    {
        /// <summary>
        /// ImageStatisticsTemplateDictionary
        /// </summary>
        public ImageStatisticsTemplateDictionary()
        {
            // Loads the resources declared in the matching XAML; without this call the dictionary
            // would stay empty.
            InitializeComponent();
        }
    }
}
