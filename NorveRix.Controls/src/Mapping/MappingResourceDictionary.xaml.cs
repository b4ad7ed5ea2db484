/*
 * Code-behind for a XAML resource dictionary whose event handler selects all text of the TextBox
 * that raised it, so typing replaces it.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.Mapping;

[ExcludeFromCodeCoverage]
public partial class MappingResourceDictionary
{
    public MappingResourceDictionary()
    {
        InitializeComponent();
    }
    
    private void TextBoxOnFocus(object sender, RoutedEventArgs e)
    {
        // Senders that are not a TextBox are ignored.
        if (sender is TextBox textBox)
            textBox.Select(0, textBox.Text.Length);
    }
}
