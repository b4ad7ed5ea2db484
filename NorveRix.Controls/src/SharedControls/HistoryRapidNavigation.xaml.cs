/*
 * WinUI user control that holds a history navigation module, set after construction through
 * SetContext and exposed read-only as Context.
 */
namespace NorveRix.Controls.SharedControls
{
    public sealed partial class HistoryRapidNavigation : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        public NorveRix.Controls.SharedContext.HistoryNavigationModule Context { get; private set; }
public HistoryRapidNavigation()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Context stays null until this is called, and each call replaces the previous module.
        /// </summary>
        public void SetContext(NorveRix.Controls.SharedContext.HistoryNavigationModule context)
        {
            Context = context;
        }
    }
}
