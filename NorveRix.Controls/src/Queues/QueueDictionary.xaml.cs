/*
 * Code-behind that builds this resource dictionary from its XAML markup.
 */
using Microsoft.UI.Xaml;

namespace NorveRix.Controls.Queues;

public partial class QueueDictionary : ResourceDictionary
{
    public QueueDictionary()
    {
        // Without this call the dictionary holds none of its markup-defined resources.
        InitializeComponent();
    }
}
