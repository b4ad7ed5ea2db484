/*
 * Turns the status values of several enumerations into the brushes used to colour UI elements.
 * Every public method except the hovered path of ConvertWatchStatus reduces its input to a
 * WatchStatus palette key and a brush type, and passes both to GetStatusBrush. The static
 * constructor builds one palette per theme from ColorDictionary before any method runs.
 * GetStatusBrush then picks the light or dark list from the application's requested theme on each
 * call. A key with no palette entry falls back to the Unknown entry, while a brush type outside
 * the three known ones throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using NorveRix.Controls.Enumerations;
using NorveRix.Controls.Shared.Theme;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace NorveRix.Controls.Converters;

/// <summary>
/// Holds no instance state. The only shared data is the two palettes, which are filled once by the
/// static constructor and not reassigned by any other code here.
/// </summary>
[ExcludeFromCodeCoverage]
public static class ColorConverter
{
    /// <summary>
    /// Light-theme palette with one entry per palette key, each carrying a background, an inner
    /// border and an outer border brush. GetStatusBrush relies on it holding a WatchStatus.Unknown
    /// entry, because its First call throws InvalidOperationException if none exists.
    /// </summary>
    private static List<WatchingColorModel> _lightColorCollection;
    /// <summary>
    /// Dark-theme palette with the same seven keys in the same order as the light one. Like the
    /// light list, it must keep an Unknown entry for the fallback in GetStatusBrush.
    /// </summary>
    private static List<WatchingColorModel> _darkColorCollection;

    /// <summary>
    /// Runs once before the class is first used. Both palettes are built whatever the current theme
    /// is, so a later theme change is served without rebuilding. The two calls can run in either
    /// order, since neither reads the other's list.
    /// </summary>
    static ColorConverter()
    {
        PopulateLightCollection();
        PopulateDarkCollection();
    }

    public static Brush ConvertDriveStatus(DriveStatus status, BrushType brushType)
    {
        // Only Error and Empty get their own entry. Every other drive status, including values
        // added later, uses the Dropped entry. For example, Error resolves to the Completed
        // entry's brush of the requested type.
        return status switch
        {
            DriveStatus.Error => GetStatusBrush(WatchStatus.Completed, brushType),
            DriveStatus.Empty => GetStatusBrush(WatchStatus.Unknown, brushType),
            _ => GetStatusBrush(WatchStatus.Dropped, brushType)
        };
    }

    public static Brush ConvertFileStatus(FileStatus status, BrushType brushType)
    {
        // Pending, OutOfScope, Queued and any unlisted value all resolve to the Unknown entry.
        // Only NotAssigned (Completed), Excluded (Dropped) and Ignored (Watching) show a distinct
        // colour.
        return status switch
        {
            FileStatus.NotAssigned => GetStatusBrush(WatchStatus.Completed, brushType),
            FileStatus.Pending => GetStatusBrush(WatchStatus.Unknown, brushType),
            FileStatus.Excluded => GetStatusBrush(WatchStatus.Dropped, brushType),
            FileStatus.Ignored => GetStatusBrush(WatchStatus.Watching, brushType),
            FileStatus.OutOfScope => GetStatusBrush(WatchStatus.Unknown, brushType),
            FileStatus.Queued => GetStatusBrush(WatchStatus.Unknown, brushType),
            _ => GetStatusBrush(WatchStatus.Unknown, brushType)
        };
    }

    public static Brush ConvertMappingState(EditState editState)
    {
        // The brush type is fixed per state rather than passed in. Added returns the Watching
        // background brush, and every other state, unlisted ones included, returns an outer border
        // brush.
        return editState switch
        {
            EditState.NoChange => GetStatusBrush(WatchStatus.Unknown, BrushType.OuterBorder),
            EditState.Changed => GetStatusBrush(WatchStatus.Dropped, BrushType.OuterBorder),
            EditState.Added => GetStatusBrush(WatchStatus.Watching, BrushType.Background),
            EditState.Missing => GetStatusBrush(WatchStatus.Completed, BrushType.OuterBorder),
            _ => GetStatusBrush(WatchStatus.Unknown, BrushType.OuterBorder)
        };
    }

    public static Brush ConvertProcessingStepStatus(ProcessingStepStatus status, BrushType brushType)
    {
        // Failed and Superseded share the Unknown entry with unlisted values, InProgress uses
        // Watch_Later and Success uses Dropped. The same table is repeated in the overload below,
        // so the two must be changed together.
        return status switch
        {
            ProcessingStepStatus.Waiting => GetStatusBrush(WatchStatus.Watching, brushType),
            ProcessingStepStatus.InProgress => GetStatusBrush(WatchStatus.Watch_Later, brushType),
            ProcessingStepStatus.Success => GetStatusBrush(WatchStatus.Dropped, brushType),
            ProcessingStepStatus.Failed => GetStatusBrush(WatchStatus.Unknown, brushType),
            ProcessingStepStatus.Skip => GetStatusBrush(WatchStatus.Completed, brushType),
            ProcessingStepStatus.Superseded => GetStatusBrush(WatchStatus.Unknown, brushType),
            _ => GetStatusBrush(WatchStatus.Unknown, brushType)
        };
    }

    public static Brush ConvertProcessingStepStatus(ProcessingStepStatus status, bool highlighted, BrushType brushType)
    {
        // A highlighted step always gets the Pause entry whatever its status. The status table
        // applies only when the step is not highlighted.
        if (highlighted)
        {
            return GetStatusBrush(WatchStatus.Pause, brushType);
        }

        return status switch
        {
            ProcessingStepStatus.Waiting => GetStatusBrush(WatchStatus.Watching, brushType),
            ProcessingStepStatus.InProgress => GetStatusBrush(WatchStatus.Watch_Later, brushType),
            ProcessingStepStatus.Success => GetStatusBrush(WatchStatus.Dropped, brushType),
            ProcessingStepStatus.Failed => GetStatusBrush(WatchStatus.Unknown, brushType),
            ProcessingStepStatus.Skip => GetStatusBrush(WatchStatus.Completed, brushType),
            ProcessingStepStatus.Superseded => GetStatusBrush(WatchStatus.Unknown, brushType),
            _ => GetStatusBrush(WatchStatus.Unknown, brushType)
        };
    }

    /// <summary>
    /// Unknown maps to Completed; any status not listed, including values added later, gets Dropped
    /// rather than the default colour.
    /// </summary>
    public static Brush ConvertRootStatus(RootStatus status, BrushType brushType)
    {
        return status switch
        {
            RootStatus.Unknown => GetStatusBrush(WatchStatus.Completed, brushType),
            RootStatus.Empty => GetStatusBrush(WatchStatus.Unknown, brushType),
            RootStatus.Offline => GetStatusBrush(WatchStatus.Watching, brushType),
            _ => GetStatusBrush(WatchStatus.Dropped, brushType)
        };
    }

    /// <summary>
    /// Each operation state maps to a palette entry of a different name, so InProgress shows the
    /// Completed colour and Success shows Watch_Later.
    /// </summary>
    public static Brush ConvertTicketLogStatus(OperationState executionState, BrushType brushType)
    {
        return executionState switch
        {
            OperationState.InProgress => GetStatusBrush(WatchStatus.Completed, brushType),
            OperationState.Success => GetStatusBrush(WatchStatus.Watch_Later, brushType),
            OperationState.Warning => GetStatusBrush(WatchStatus.Unknown, brushType),
            OperationState.Error => GetStatusBrush(WatchStatus.Dropped, brushType),
            _ => GetStatusBrush(WatchStatus.Unknown, brushType)
        };
    }

    /// <summary>
    /// Queued, Created and unlisted states all share the Unknown colour.
    /// </summary>
    public static Brush ConvertTicketState(TicketState ticketState, BrushType brushType)
    {
        return ticketState switch
        {
            TicketState.Processing => GetStatusBrush(WatchStatus.Watching, brushType),
            TicketState.Failed => GetStatusBrush(WatchStatus.Dropped, brushType),
            TicketState.Completed => GetStatusBrush(WatchStatus.Completed, brushType),
            TicketState.Queued => GetStatusBrush(WatchStatus.Unknown, brushType),
            TicketState.Created => GetStatusBrush(WatchStatus.Unknown, brushType),
            _ => GetStatusBrush(WatchStatus.Unknown, brushType)
        };
    }

    public static Brush ConvertWatchStatus(WatchStatus watchStatus, BrushType brushType)
    {
        // Passes the status unchanged. Any value other than the seven keys held in the palettes
        // therefore shows the Unknown colours.
        return GetStatusBrush(watchStatus, brushType);
    }

    public static Brush ConvertWatchStatus(WatchStatus watchStatus, bool isHovered, BrushType brushType)
    {
        // When not hovered, this behaves exactly like the two-argument overload. Once hovered, the
        // status is ignored entirely.
        if (!isHovered)
        {
            return GetStatusBrush(watchStatus, brushType);
        }

        // The accent brush is read from the application resources on every call, so the result
        // follows the current resource value. The cast assumes the resource is a SolidColorBrush.
        var brush = (SolidColorBrush)Application.Current.Resources["SystemControlHighlightAccentBrush"];
        // Background returns the resource brush itself. The two borders are new brushes built from
        // the accent colour with its brightness changed by -0.3 for the outer border and -0.1 for
        // the inner border. Unlike GetStatusBrush, an unlisted brush type does not throw here and
        // gets the accent brush.
        return brushType switch
        {
            BrushType.Background => brush,
            BrushType.OuterBorder => new SolidColorBrush(ColorBrightnessHelper.ChangeBrightness(brush.Color, -0.3f)),
            BrushType.InnerBorder => new SolidColorBrush(ColorBrightnessHelper.ChangeBrightness(brush.Color, -0.1f)),
            _ => brush
        };
    }

    public static Brush GetDefaultColor(BrushType brushType)
    {
        // Equivalent to ConvertWatchStatus(WatchStatus.Unknown, brushType), which yields the
        // colour that every fallback in this class ends on.
        return GetStatusBrush(WatchStatus.Unknown, brushType);
    }

    private static SolidColorBrush GetStatusBrush(WatchStatus? status, BrushType brushType)
    {
        // The theme is read on each call, while the lists themselves were built once. Find returns
        // null when no entry matches, and the ?? then takes that theme's Unknown entry; a null
        // status never matches, so it also lands there. For example, dark theme with Pause gives
        // the dark Pause entry, while a key absent from the list gives the dark Unknown entry.
        var colorDefinition = Application.Current.RequestedTheme == ApplicationTheme.Dark
            ? _darkColorCollection.Find(x => x.Status == status) ??
              _darkColorCollection.First(x => x.Status == WatchStatus.Unknown)
            : _lightColorCollection.Find(x => x.Status == status) ??
              _lightColorCollection.First(x => x.Status == WatchStatus.Unknown);

        // InnerBorder maps to the model's Border member. Any other BrushType value throws
        // ArgumentOutOfRangeException, and every public method that passes its brushType straight
        // through inherits this rule.
        return brushType switch
        {
            BrushType.Background => colorDefinition.Background,
            BrushType.InnerBorder => colorDefinition.Border,
            BrushType.OuterBorder => colorDefinition.OuterBorder,
            _ => throw new ArgumentOutOfRangeException(nameof(brushType), brushType, null)
        };
    }

    private static void PopulateDarkCollection()
    {
        // Each entry takes its three brushes from ColorDictionary under one colour name for the
        // dark theme: Watching uses Active, Watch_Later uses Planned and Unknown uses Default.
        // Plan_Watching is the one mixed entry, with a Default background and Dropped inner and
        // outer borders.
        _darkColorCollection =
        [
            new WatchingColorModel(WatchStatus.Watching,
                ColorDictionary.GetColor(ColorName.Active, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Active, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Active, ApplicationTheme.Dark, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Completed,
                ColorDictionary.GetColor(ColorName.Completed, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Completed, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Completed, ApplicationTheme.Dark, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Pause,
                ColorDictionary.GetColor(ColorName.Pause, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Pause, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Pause, ApplicationTheme.Dark, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Dropped,
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Dark, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Unknown,
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Dark, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Watch_Later,
                ColorDictionary.GetColor(ColorName.Planned, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Planned, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Planned, ApplicationTheme.Dark, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Plan_Watching,
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Dark, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Dark, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Dark, BrushType.OuterBorder))
        ];
    }

    private static void PopulateLightCollection()
    {
        // Mirrors the dark list entry for entry, using ApplicationTheme.Light. A key added to only
        // one of the two lists falls back to Unknown in the other theme.
        _lightColorCollection =
        [
            new WatchingColorModel(WatchStatus.Watching,
                ColorDictionary.GetColor(ColorName.Active, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Active, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Active, ApplicationTheme.Light, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Completed,
                ColorDictionary.GetColor(ColorName.Completed, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Completed, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Completed, ApplicationTheme.Light, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Pause,
                ColorDictionary.GetColor(ColorName.Pause, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Pause, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Pause, ApplicationTheme.Light, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Dropped,
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Light, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Unknown,
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Light, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Watch_Later,
                ColorDictionary.GetColor(ColorName.Planned, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Planned, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Planned, ApplicationTheme.Light, BrushType.OuterBorder)),
            new WatchingColorModel(WatchStatus.Plan_Watching,
                ColorDictionary.GetColor(ColorName.Default, ApplicationTheme.Light, BrushType.Background),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Light, BrushType.InnerBorder),
                ColorDictionary.GetColor(ColorName.Dropped, ApplicationTheme.Light, BrushType.OuterBorder))
        ];
    }
}
