/*
 * XAML resource dictionary code-behind, excluded from coverage, that loads its markup when
 * constructed.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml;

namespace NorveRix.Controls.ControlsFiles.Blacklist;

[ExcludeFromCodeCoverage]
public partial class BlacklistResourceDictionary : ResourceDictionary
{
    public BlacklistResourceDictionary()
    {
        // Without this call the dictionary stays empty of its XAML-declared resources.
        InitializeComponent();
    }
}
