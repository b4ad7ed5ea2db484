/*
 * Code-behind for a WinUI resource dictionary whose entries come from XAML.
 */
using Microsoft.UI.Xaml;

namespace NorveRix.Controls.SharedDictionaries;

public partial class SeiyuuTemplateDictionary : ResourceDictionary
{
	public SeiyuuTemplateDictionary()
	{
		// Loads the paired XAML markup; without it the dictionary stays empty.
		InitializeComponent();
	}
}
