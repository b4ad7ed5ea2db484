// Stand-in for VaraniumSharp.WinUI's IDisplayComponent (VaraniumSharp is not served here).
namespace VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

/// <summary>
///     A pane the desktop host shows and sizes.
/// </summary>
public interface IDisplayComponent
{
    double Height { get; set; }

    double Width { get; set; }
}
