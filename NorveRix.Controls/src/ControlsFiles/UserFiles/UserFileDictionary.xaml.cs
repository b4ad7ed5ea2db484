/*
 * Code-behind whose constructor loads the paired XAML markup into each new instance.
 */
using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.ControlsFiles.UserFiles;

[ExcludeFromCodeCoverage]
public partial class UserFileDictionary
{
    public UserFileDictionary()
    {
        InitializeComponent();
    }
}
