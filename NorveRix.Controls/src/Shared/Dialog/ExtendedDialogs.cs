/*
 * Shows a modal dialog where the user picks a date plus an hour and minute, and returns the
 * combined value or null. ShowDatePickerDialogAsync builds a calendar picker and two combo boxes,
 * which PopulateTime fills and preselects from the current date. These sit under the message in a
 * two-row grid inside a ContentDialog on the given XamlRoot. The result joins the picked date with
 * the combo boxes' selected indexes.
 */
using System;
using System.Threading.Tasks;
using FluentDateTime;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.Dialog;

namespace NorveRix.Controls.Shared.Dialog;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(Management.Interfaces.Dialog.IExtendedDialogs))]
public class ExtendedDialogs : VaraniumSharp.WinUI.Dialog.Dialogs, Management.Interfaces.Dialog.IExtendedDialogs
{
    public async Task<DateTime?> ShowDatePickerDialogAsync(string title, string message, DateTime currentDate, bool noFutureDates, XamlRoot xamlRoot)
    {
        CalendarDatePicker calendarDatePicker = new()
        {
            Date = currentDate,
            Margin = new Thickness(0, 5, 0, 0)
        };

        if (noFutureDates)
        {
            // Capping at the end of today keeps today selectable while blocking later days.
            calendarDatePicker.MaxDate = DateTime.Now.EndOfDay();
        }

        ComboBox hourBox = new()
        {
            Margin = new Thickness(5, 5, 0, 0)
        };

        ComboBox minutesBox = new()
        {
            Margin = new Thickness(5, 5, 0, 0)
        };

        // The combo boxes must be filled before their indexes are read back, because each selected
        // index is used as the hour or minute value, e.g. index 14 means 14:00.
        PopulateTime(hourBox, minutesBox, currentDate);

        TextBlock messageBlock = new()
        {
            Text = message
        };

        StackPanel calendarTimePanel = new()
        {
            Children = { calendarDatePicker, hourBox, minutesBox },
            Orientation = Orientation.Vertical
        };

        Grid panel = new();

        panel.RowDefinitions.Add(new RowDefinition());
        panel.RowDefinitions.Add(new RowDefinition());

        panel.Children.Add(messageBlock);
        panel.Children.Add(calendarTimePanel);

        messageBlock.SetValue(Grid.RowProperty, 0);
        calendarTimePanel.SetValue(Grid.RowProperty, 1);

        ContentDialog contentDialog = new()
        {
            Title = title,
            Content = panel,
            PrimaryButtonText = "Ok",
            CloseButtonText = "Cancel",
            XamlRoot = xamlRoot
        };

        try
        {
            ContentDialogResult contentDialogResult = await contentDialog.ShowAsync();

            // Cancel or close yields null, and so does a picker the user cleared; .Date drops the
            // time so only the combo boxes set it.
            DateTime? date = contentDialogResult == ContentDialogResult.Primary ? calendarDatePicker.Date?.Date : null;
            return date?.SetHour(hourBox.SelectedIndex).SetMinute(minutesBox.SelectedIndex);
        }
        catch (Exception) { }

        // Any exception from showing the dialog or building the result is swallowed and reported
        // as null, the same as a cancel.
        return null;
    }

    private static void PopulateTime(ComboBox hourBox, ComboBox minuteBox, DateTime selectedDateTime)
    {
        for (int i = 0; i < 24; i++)
        {
            // Item i is the zero-padded text of i, so an item's index equals the hour it shows.
            hourBox.Items.Add(i.ToString("00"));
        }

        for (int i = 0; i < 60; i++)
        {
            minuteBox.Items.Add(i.ToString("00"));
        }

        // Works because the item index equals the value: for 09:45 this selects "09" and "45".
        hourBox.SelectedIndex = selectedDateTime.Hour;
        minuteBox.SelectedIndex = selectedDateTime.Minute;
    }
}
