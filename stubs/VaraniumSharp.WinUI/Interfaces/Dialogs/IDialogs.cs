// Stand-in for VaraniumSharp.WinUI's IDialogs (VaraniumSharp is not served here).
using Microsoft.UI.Xaml;

namespace VaraniumSharp.WinUI.Interfaces.Dialogs;

/// <summary>
///     Modal dialogs shown in a XamlRoot.
/// </summary>
public interface IDialogs
{
    /// <summary>
    ///     Asks a yes or no question; true when the user says yes.
    /// </summary>
    Task<bool> ShowConfirmationDialog(string title, string message, XamlRoot? xamlRoot);

    Task ShowMessageDialogAsync(string title, string message, XamlRoot? xamlRoot);

    /// <summary>
    ///     Asks for a line of text, starting from the text given; null when the user cancels.
    /// </summary>
    Task<string?> ShowTextInputDialogAsync(string title, string text, XamlRoot? xamlRoot);
}
