using Microsoft.UI.Xaml;

namespace NorveRix.Controls.SharedDictionaries
{
    /// <summary>
    /// Template for an Anime-Item.
    /// </summary>
    public partial class AnimeTemplateDictionary : ResourceDictionary
    {
        public AnimeTemplateDictionary()
        {
            // Loads the XAML; without it AnimeTemplate and its x:Bind bindings are missing.
            this.InitializeComponent();
        }
    }
}
