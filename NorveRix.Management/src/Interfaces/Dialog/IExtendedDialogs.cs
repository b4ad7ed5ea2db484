/*
 * Adds to IDialogs a date picker dialog that needs a XamlRoot and returns a nullable DateTime.
 */
using Microsoft.UI.Xaml;
using VaraniumSharp.WinUI.Interfaces.Dialogs;

namespace NorveRix.Management.Interfaces.Dialog;

public interface IExtendedDialogs : IDialogs
{
    Task<DateTime?> ShowDatePickerDialogAsync(string title, string message, DateTime currentDate, bool noFutureDates, XamlRoot xamlRoot);
}
