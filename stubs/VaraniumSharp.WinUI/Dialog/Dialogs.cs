// Stand-in for VaraniumSharp.WinUI's Dialogs (VaraniumSharp is not served here).
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.WinUI.Interfaces.Dialogs;

namespace VaraniumSharp.WinUI.Dialog;

/// <summary>
///     Shows content dialogs on the UI thread of the XamlRoot given. Without a XamlRoot (no UI runs) no dialog is
///     shown: questions get the answers set in <see cref="ConfirmationAnswerWithoutUi" /> and
///     <see cref="TextInputAnswerWithoutUi" />, which refuse by default, and messages go to the log.
/// </summary>
[AutomaticContainerRegistration(typeof(IDialogs), ServiceReuse.Singleton)]
public class Dialogs : IDialogs
{
    public bool ConfirmationAnswerWithoutUi { get; set; }

    public string? TextInputAnswerWithoutUi { get; set; }

    public async Task<bool> ShowConfirmationDialog(string title, string message, XamlRoot? xamlRoot)
    {
        if (xamlRoot is null)
        {
            return ConfirmationAnswerWithoutUi;
        }

        return await ShowOnUiThreadAsync(xamlRoot, async () =>
        {
            var dialog = new ContentDialog
            {
                Title = title,
                Content = message,
                PrimaryButtonText = "Yes",
                CloseButtonText = "No",
                XamlRoot = xamlRoot
            };
            return await dialog.ShowAsync() == ContentDialogResult.Primary;
        }).ConfigureAwait(false);
    }

    public async Task ShowMessageDialogAsync(string title, string message, XamlRoot? xamlRoot)
    {
        if (xamlRoot is null)
        {
            Log.ForContext<Dialogs>().Information("{Title}: {Message}", title, message);
            return;
        }

        await ShowOnUiThreadAsync(xamlRoot, async () =>
        {
            var dialog = new ContentDialog
            {
                Title = title,
                Content = message,
                CloseButtonText = "Ok",
                XamlRoot = xamlRoot
            };
            return await dialog.ShowAsync();
        }).ConfigureAwait(false);
    }

    public async Task<string?> ShowTextInputDialogAsync(string title, string text, XamlRoot? xamlRoot)
    {
        if (xamlRoot is null)
        {
            return TextInputAnswerWithoutUi;
        }

        return await ShowOnUiThreadAsync(xamlRoot, async () =>
        {
            var textBox = new TextBox { Text = text };
            var dialog = new ContentDialog
            {
                Title = title,
                Content = textBox,
                PrimaryButtonText = "Ok",
                CloseButtonText = "Cancel",
                XamlRoot = xamlRoot
            };
            return await dialog.ShowAsync() == ContentDialogResult.Primary ? textBox.Text : null;
        }).ConfigureAwait(false);
    }

    /// <summary>
    ///     Dialogs can only be built on the UI thread, so a caller on another thread hands the work to it.
    /// </summary>
    private static async Task<T> ShowOnUiThreadAsync<T>(XamlRoot xamlRoot, Func<Task<T>> show)
    {
        var queue = xamlRoot.Content?.DispatcherQueue;
        if (queue is null || queue.HasThreadAccess)
        {
            return await show();
        }

        var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        if (!queue.TryEnqueue(async () =>
            {
                try
                {
                    completion.SetResult(await show());
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            }))
        {
            throw new InvalidOperationException("The UI thread's queue no longer takes work");
        }

        return await completion.Task.ConfigureAwait(false);
    }
}
