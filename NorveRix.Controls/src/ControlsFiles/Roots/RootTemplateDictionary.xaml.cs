/*
 * Code-behind for a XAML-declared template dictionary whose only behaviour is loading its markup
 * at construction.
 */
using NorveRix.Management;
using NorveRix.Repository;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Serilog;
using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.ControlsFiles.Roots;

[ExcludeFromCodeCoverage]
public partial class RootTemplateDictionary
{
    public RootTemplateDictionary()
    {
        // Without this call the paired XAML is never loaded and the dictionary stays empty.
        this.InitializeComponent();
    }
}
