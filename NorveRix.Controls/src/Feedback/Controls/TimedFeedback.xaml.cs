using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using NorveRix.Controls.Interfaces.Feedback;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Entries = NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace NorveRix.Controls.Feedback.Controls;

/// <summary>
/// Shows a message that asks to be closed once its display time has passed, or earlier when the user closes it.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class TimedFeedback : UserControl, IFeedbackControl
{
    private readonly DispatcherTimer _closeTimer = new();

    /// <summary>
    /// The entry must be a timed entry; HasHeader, HasIcon and Icon are set before the control is shown.
    /// </summary>
    public TimedFeedback(FeedbackBase feedbackBase)
    {
        FeedbackBase = feedbackBase;
        FeedbackDetails = (Entries.TimedFeedback)feedbackBase;
        InitializeComponent();
        _closeTimer.Tick += CloseTimer_OnTick;
    }

    /// <summary>
    /// Raised when the display time has passed or the user closes the message; the owner removes the entry.
    /// </summary>
    public event EventHandler? RequestClose;

    public string DisplayTime => $"Shown for {FeedbackDetails.DisplayTime.ToString("g", CultureInfo.InvariantCulture)}";

    public FeedbackBase FeedbackBase { get; }

    public Entries.TimedFeedback FeedbackDetails { get; set; }

    public bool HasHeader { get; set; }

    public bool HasIcon { get; set; }

    public ImageSource? Icon { get; set; }

    private void Close()
    {
        _closeTimer.Stop();
        RequestClose?.Invoke(this, EventArgs.Empty);
    }

    private void CloseButton_OnClick(object sender, RoutedEventArgs e) => Close();

    private void CloseTimer_OnTick(object? sender, object e) => Close();

    /// <summary>
    /// The display time counts from when the message is first shown.
    /// </summary>
    private void TimedFeedback_OnLoaded(object sender, RoutedEventArgs e)
    {
        _closeTimer.Interval = FeedbackDetails.DisplayTime;
        _closeTimer.Start();
    }

    private void TimedFeedback_OnUnloaded(object sender, RoutedEventArgs e)
    {
        _closeTimer.Stop();
    }
}
