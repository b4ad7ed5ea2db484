using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using NorveRix.Models.Enumerations;
using NorveRix.Models.ExtensionMethods;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

namespace NorveRix.Controls.Converters;

/// <summary>
/// Static functions that x:Bind function bindings call directly. Null inputs give an empty or
/// collapsed result rather than an exception.
/// </summary>
[ExcludeFromCodeCoverage]
public static partial class BindConverters
{
    /// <summary>
    /// True when the path names an existing directory or file, so the button that opens it has something to open.
    /// </summary>
    public static bool CanOpenDirectoryInExplorer(string? path)
    {
        return !string.IsNullOrWhiteSpace(path) && (Directory.Exists(path) || File.Exists(path));
    }

    public static Visibility ConvertBoolToVisibility(bool value)
    {
        return value ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Down to the millisecond, as tickets and imports are timed. A missing time gives an empty string.
    /// </summary>
    public static string ConvertDateTimeToMimetoHighPrecisionDateTime(DateTime? date)
    {
        return date?.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public static string ConvertDateTimeToMimetoStandardDateTime(DateTime date)
    {
        return date.ToMimetoStandardDateTime();
    }

    public static string ConvertListToString(List<string>? list)
    {
        return list is null ? string.Empty : string.Join(", ", list);
    }

    /// <summary>
    /// Hours are not wrapped into days and take at least three digits, e.g. 4000 seconds gives "001:06:40".
    /// </summary>
    public static string ConvertLongSecondsToDuration(long seconds)
    {
        return $"{seconds / 3600:000}:{seconds % 3600 / 60:00}:{seconds % 60:00}";
    }

    /// <summary>
    /// A step that is skipped takes no room; every other step gets a row of the given height.
    /// </summary>
    public static GridLength ConvertProcessingStepStatusToSize(ProcessingStepStatus status, double size)
    {
        return new GridLength(status == ProcessingStepStatus.Skip ? 0 : size);
    }

    /// <summary>
    /// Hours are not wrapped into days, e.g. 1500 seconds gives "00:25:00".
    /// </summary>
    public static string ConvertSecondsToDuration(int seconds)
    {
        return $"{seconds / 3600:00}:{seconds % 3600 / 60:00}:{seconds % 60:00}";
    }

    public static Visibility ConvertTextToVisibility(string? text)
    {
        return string.IsNullOrWhiteSpace(text) ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Builds an image from an ms-appx path: an SvgImageSource for an SVG, a BitmapImage for anything else.
    /// </summary>
    public static ImageSource GetInternalImageByPath(string path, bool isSvg)
    {
        return isSvg ? new SvgImageSource(new Uri(path)) : new BitmapImage(new Uri(path));
    }

    /// <summary>
    /// The menu entry for a root type is enabled unless the root already has that type.
    /// </summary>
    public static bool RootEntryMenuDisabled(RootType currentType, RootType entryType)
    {
        return currentType != entryType;
    }

    /// <summary>
    /// Drops a number and its separators from either end of a role, e.g. "1 - Main" or "Main 2" gives "Main".
    /// </summary>
    public static string StripNumberFromRole(string? role)
    {
        return role is null ? string.Empty : RoleNumberRegex().Replace(role, string.Empty);
    }

    /// <summary>
    /// "japanese" or "JAPANESE" gives "Japanese".
    /// </summary>
    public static string ToTitleCase(string? text)
    {
        return string.IsNullOrEmpty(text)
            ? string.Empty
            : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
    }

    [GeneratedRegex(@"^[\s\d._:-]*\d[\s._:-]*|[\s._:-]*\d[\s\d._:-]*$")]
    private static partial Regex RoleNumberRegex();
}
