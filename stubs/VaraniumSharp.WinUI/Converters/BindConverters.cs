// Stand-in for VaraniumSharp.WinUI's BindConverters (VaraniumSharp is not served here).
using Microsoft.UI.Xaml;

namespace VaraniumSharp.WinUI.Converters;

/// <summary>
///     Functions for x:Bind.
/// </summary>
public static class BindConverters
{
    public static Visibility ConvertBoolToVisibility(bool value) => value ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    ///     The size given while the value is true, else nothing.
    /// </summary>
    public static GridLength ConvertBoolToDisplaySize(bool value, double size) => new(value ? size : 0);
}
