/*
 * Code-behind whose constructor builds this partial class's XAML-defined content through
 * InitializeComponent.
 */
using Microsoft.UI.Xaml;
using System.Diagnostics.CodeAnalysis;

namespace NorveRix.Controls.SharedDictionaries;

[ExcludeFromCodeCoverage]
public partial class TicketTemplate
{
    public TicketTemplate()
    {
        InitializeComponent();
    }
}
