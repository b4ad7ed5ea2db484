// Stand-in for VaraniumSharp.WinUI's DisplayComponentAttribute (VaraniumSharp is not served here).
namespace VaraniumSharp.WinUI.CustomPaneBase;

/// <summary>
///     Offers the class to the desktop host as a pane: its titles, the collection it is listed under, its first size
///     and the type the host resolves it by. The callers name the same values differently (width or initialWidth,
///     componentType, contentType or contentKeyType): the first one given is taken; sizes not given are NaN.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class DisplayComponentAttribute : Attribute
{
    public DisplayComponentAttribute(string innerTitle, string contentIdentifier, string outerTitle,
        double width = double.NaN, double height = double.NaN, Type? componentType = null,
        double initialHeight = double.NaN, double initialWidth = double.NaN, Type? contentType = null,
        double canvasLeft = double.NaN, double canvasTop = double.NaN, Type? contentKeyType = null)
    {
        InnerTitle = innerTitle;
        ContentIdentifier = contentIdentifier;
        OuterTitle = outerTitle;
        InitialWidth = double.IsNaN(width) ? initialWidth : width;
        InitialHeight = double.IsNaN(height) ? initialHeight : height;
        CanvasLeft = canvasLeft;
        CanvasTop = canvasTop;
        ContentType = componentType ?? contentType ?? contentKeyType;
    }

    public string InnerTitle { get; }

    public string ContentIdentifier { get; }

    /// <summary>
    ///     The collection of panes the host lists this one under.
    /// </summary>
    public string OuterTitle { get; }

    public double InitialWidth { get; }

    public double InitialHeight { get; }

    public double CanvasLeft { get; }

    public double CanvasTop { get; }

    public Type? ContentType { get; }
}
