/*
 * Code-behind for a WinUI resource dictionary whose resources come from its paired XAML markup.
 */
namespace NorveRix.Controls.IndexSettings
{
    /// <summary>
    /// IndexTemplateDictionary.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class IndexTemplateDictionary : global::Microsoft.UI.Xaml.ResourceDictionary
    {
        public IndexTemplateDictionary()
        {
            // Without this call the dictionary stays empty when merged or looked up.
            this.InitializeComponent();
        }
    }
}
