/*
 * Backs a XAML resource dictionary, whose constructor loads the entries defined in its markup.
 */
namespace NorveRix.Controls.CacheStatistics
{
    /// <summary>
    /// CacheTemplateDictionary
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class CacheTemplateDictionary : global::Microsoft.UI.Xaml.ResourceDictionary
    {
        public CacheTemplateDictionary()
        {
            // Loads the markup entries, so they exist before any lookup uses this dictionary.
            InitializeComponent();
        }
    }
}
