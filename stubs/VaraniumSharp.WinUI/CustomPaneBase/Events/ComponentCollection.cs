// Stand-in for VaraniumSharp.WinUI's ComponentCollection (VaraniumSharp is not served here).
namespace VaraniumSharp.WinUI.CustomPaneBase.Events;

/// <summary>
///     Collections of panes a display component can be listed under (its outer title).
/// </summary>
public enum ComponentCollection
{
    Anime
}
