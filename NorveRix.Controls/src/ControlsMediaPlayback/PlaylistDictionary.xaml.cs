/*
 * Code-behind for a XAML resource dictionary whose resources are declared in paired markup.
 */
using Microsoft.UI.Xaml;

namespace NorveRix.Controls.ControlsMediaPlayback
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PlaylistDictionary : ResourceDictionary
    {
        public PlaylistDictionary()
        {
            // Loads the paired XAML markup; without this call the dictionary stays empty.
            InitializeComponent();
        }
    }
}
