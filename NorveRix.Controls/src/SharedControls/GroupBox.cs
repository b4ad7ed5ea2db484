/*
 * A XAML user control exposing a header string and a grid body, both set in the constructor so
 * neither starts null.
 */
namespace NorveRix.Controls.SharedControls
{
    public sealed partial class GroupBox : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        public GroupBox()
        {
            // Loads the control's markup before the header and body defaults are assigned.
            InitializeComponent();
            Header = string.Empty;
            BodyContent = new Microsoft.UI.Xaml.Controls.Grid();
        }

        public Microsoft.UI.Xaml.Controls.Grid BodyContent { get; set; }

        public string Header { get; set; }
    }
}
