// Stand-in for VaraniumSharp.WinUI's XamlRootHelper (VaraniumSharp is not served here).
using Microsoft.UI.Xaml;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace VaraniumSharp.WinUI.Dialog;

/// <summary>
///     Holds the XamlRoot that dialogs are shown in.
/// </summary>
[AutomaticConcretionContainerRegistration(ServiceReuse.Singleton)]
public sealed class XamlRootHelper
{
    /// <summary>
    ///     The main window's XamlRoot; the desktop host sets it once its window runs, and it stays null where no UI runs.
    /// </summary>
    public XamlRoot? XamlRoot { get; set; }
}
