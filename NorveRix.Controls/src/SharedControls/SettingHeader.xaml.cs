/*
 * A XAML user control that carries an icon symbol and header text as plain properties.
 */
using Microsoft.UI.Xaml.Controls;

namespace NorveRix.Controls.SharedControls;

public sealed partial class SettingHeader : UserControl
{
	public SettingHeader()
	{
		InitializeComponent();
		// Starts the text empty rather than null.
		HeaderText = string.Empty;
	}

	public Symbol HeaderIcon { get; set; }
	public string HeaderText { get; set; }
}
