using System;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.Feedback;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Entries = NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace NorveRix.Controls.Feedback.Controls;

/// <summary>
/// Shows a message that stays until the user closes it.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class CloseableFeedback : UserControl, IFeedbackControl
{
    /// <summary>
    /// The entry must be a closeable entry; HasHeader, HasIcon and Icon are set before the control is shown.
    /// </summary>
    public CloseableFeedback(FeedbackBase feedbackBase)
    {
        FeedbackBase = feedbackBase;
        FeedbackDetails = (Entries.CloseableFeedback)feedbackBase;
        InitializeComponent();
    }

    /// <summary>
    /// Raised when the user closes the message; the owner removes the entry.
    /// </summary>
    public event EventHandler? RequestClose;

    public FeedbackBase FeedbackBase { get; }

    public Entries.CloseableFeedback FeedbackDetails { get; }

    public bool HasHeader { get; set; }

    public bool HasIcon { get; set; }

    public ImageSource? Icon { get; set; }

    private void CloseButton_OnClick(object sender, RoutedEventArgs e)
    {
        RequestClose?.Invoke(this, EventArgs.Empty);
    }
}
