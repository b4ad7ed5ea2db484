/*
 * Settings pane control that lists the injected index managers in a bindable collection. Its fixed
 * index, title, navigation position and glyph place it under the Indexing navigation entry.
 */
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml.Controls;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.WinUI.Interfaces.SettingPane;

namespace NorveRix.Controls.IndexSettings
{
    [ExcludeFromCodeCoverage]
    public sealed partial class IndexSettings : UserControl, ISettingControl
    {
        /// <summary>
        /// The managers keep the array's order in the collection, and duplicate entries stay
        /// separate. A null array makes the ObservableCollection constructor throw.
        /// </summary>
        public IndexSettings(IIndexManager[] indexManagers)
        {
            InitializeComponent();
            IndexManagers = new ObservableCollection<IIndexManager>(indexManagers);
        }

        public int ControlIndex => 0;

        public string ControlTitle => "Indexing";

        public ObservableCollection<IIndexManager> IndexManagers { get; }

        public int NavigationEntryIndex => 3;

        public string NavigationEntryTitle => ConfigurationCategories.Indexing;

        public Symbol NavigationGlyph => Symbol.Find;
    }
}
