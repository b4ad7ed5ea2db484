// Stand-in for VaraniumSharp.WinUI's ICustomShapingDisplayComponent (VaraniumSharp is not served here).
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace VaraniumSharp.WinUI.Interfaces.CustomShaping;

/// <summary>
///     A pane whose list is shaped by custom data of its own as well as by the sort, group and filter modules.
/// </summary>
public interface ICustomShapingDisplayComponent : IDisplayComponent;
