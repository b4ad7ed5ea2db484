/*
 * Constructing this dictionary loads its content from the associated XAML markup.
 */
namespace NorveRix.Controls.ControlsWatchData.WatchSessions
{
    /// <summary>
    /// WatchSessionDictionary
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class WatchSessionDictionary
    {
        /// <summary>
        /// WatchSessionDictionary
        /// </summary>
        public WatchSessionDictionary()
        {
            // Loads the markup-defined entries; without this call the dictionary would stay empty.
            InitializeComponent();
        }
    }
}
