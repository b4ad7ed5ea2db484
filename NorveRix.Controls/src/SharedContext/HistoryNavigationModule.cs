/*
 * Drives a history pane's year, month and week pickers. Setting the year or the month rebuilds the
 * week list and clears the week choice, and the Enable flags show which picker and whether the
 * command is usable. RequestNavigation raises the chosen date: the first of the month, or, with
 * weeks shown, the Monday that starts the chosen week.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace NorveRix.Controls.SharedContext;

/// <summary>
/// Year, month and week pickers of a history pane's rapid navigation: each choice opens the next,
/// and the navigation request hands the chosen date to the pane.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class HistoryNavigationModule : INotifyPropertyChanged
{
    public HistoryNavigationModule(IEnumerable<int> availableYears, bool hideWeekNavigation)
    {
        // The years are sorted ascending; with none, the year picker is disabled.
        AvailableYears = availableYears.Order().ToList();
        HideWeekNavigation = hideWeekNavigation;
        EnableYear = AvailableYears.Count > 0;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The first day of the chosen month, or of the chosen week where weeks are shown.
    /// </summary>
    public event EventHandler<DateTime>? NavigationRequested;

    /// <summary>
    /// Take(12) drops the thirteenth, empty entry of the month names array.
    /// </summary>
    public List<string> AvailableMonths { get; } = [.. CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.Take(12)];

    public List<string> AvailableWeeks { get; private set; } = [];

    public List<int> AvailableYears { get; }

    public bool EnableCommand => EnableMonths && SelectedMonthIndex >= 0 && (HideWeekNavigation || SelectedWeekIndex >= 0);

    public bool EnableMonths => SelectedYear is not null;

    public bool EnableWeeks => !HideWeekNavigation && EnableMonths && SelectedMonthIndex >= 0;

    public bool EnableYear { get; }

    public bool HideWeekNavigation { get; }

    public int SelectedMonthIndex
    {
        get;
        set
        {
            field = value;
            FillWeeks();
        }
    } = -1;

    public int SelectedWeekIndex { get; set; } = -1;

    public int? SelectedYear
    {
        get;
        set
        {
            field = value;
            FillWeeks();
        }
    }

    public void RequestNavigation()
    {
        if (!EnableCommand)
        {
            return;
        }

        var date = new DateTime(SelectedYear!.Value, SelectedMonthIndex + 1, 1);
        // Example: for a month starting on a Thursday, the first week starts three days earlier,
        // and week index 2 adds 14 days to that.
        NavigationRequested?.Invoke(this, HideWeekNavigation ? date : FirstWeekStart(date).AddDays(7 * SelectedWeekIndex));
    }

    private static DateTime FirstWeekStart(DateTime monthStart) =>
        monthStart.AddDays(-(((int)monthStart.DayOfWeek + 6) % 7));

    private void FillWeeks()
    {
        SelectedWeekIndex = -1;
        if (!EnableWeeks)
        {
            AvailableWeeks = [];
            return;
        }

        var monthStart = new DateTime(SelectedYear!.Value, SelectedMonthIndex + 1, 1);
        var weeks = new List<string>();
        // The loop runs while a week starts inside the month or before it, which is the partial
        // first week, so the first week starting in the next month ends the list.
        for (var weekStart = FirstWeekStart(monthStart); weekStart.Month == monthStart.Month || weekStart < monthStart; weekStart = weekStart.AddDays(7))
        {
            weeks.Add(weekStart.ToString("d", CultureInfo.CurrentCulture));
        }

        AvailableWeeks = weeks;
    }
}
