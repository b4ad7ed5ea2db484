// Stand-in for VaraniumSharp.WinUI's ISettingControl (VaraniumSharp is not served here).
using Microsoft.UI.Xaml.Controls;

namespace VaraniumSharp.WinUI.Interfaces.SettingPane;

/// <summary>
///     A control the desktop host's settings page shows: under the navigation entry it names, in index order.
/// </summary>
public interface ISettingControl
{
    int ControlIndex { get; }

    string ControlTitle { get; }

    int NavigationEntryIndex { get; }

    string NavigationEntryTitle { get; }

    Symbol NavigationGlyph { get; }
}
