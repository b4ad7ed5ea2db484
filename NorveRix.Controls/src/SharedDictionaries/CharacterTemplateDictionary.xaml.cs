using NorveRix.Controls.Converters;
using NorveRix.Controls.Enumerations;
using Microsoft.UI.Xaml;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using WinRT;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace NorveRix.Controls.SharedDictionaries;

[ExcludeFromCodeCoverage]
public partial class CharacterTemplateDictionary : ResourceDictionary
{
	/// <summary>
	/// x:Bind in the template needs this class; merge the dictionary as an instance, not by Source.
	/// </summary>
	public CharacterTemplateDictionary()
	{
		// Loads the XAML and its compiled bindings; without it the dictionary holds no template.
		InitializeComponent();
	}
}
