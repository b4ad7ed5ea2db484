/*
 * A WinUI resource dictionary whose constructor fills itself with resources declared in its paired
 * XAML markup.
 */
namespace NorveRix.Controls.ControlsWatchData.WeeklyWatchHistory
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class WeeklyWatchHistoryDictionary : global::Microsoft.UI.Xaml.ResourceDictionary
    {
        public WeeklyWatchHistoryDictionary()
        {
            // Loads the markup-declared entries; without this call the dictionary holds none of
            // them.
            this.InitializeComponent();
        }
    }
}
