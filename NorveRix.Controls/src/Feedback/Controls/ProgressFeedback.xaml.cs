using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Interfaces.Feedback;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Entries = NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace NorveRix.Controls.Feedback.Controls;

/// <summary>
/// Shows a progress entry: its header, a bar and, when the total is known, the "x of y" text.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed partial class ProgressFeedback : UserControl, IFeedbackControl
{
    /// <summary>
    /// The entry must be a progress entry; HasHeader, HasIcon and Icon are set before the control is shown.
    /// </summary>
    public ProgressFeedback(FeedbackBase feedbackBase)
    {
        FeedbackBase = feedbackBase;
        ProgressDetails = (Entries.ProgressFeedback)feedbackBase;
        InitializeComponent();
    }

    public FeedbackBase FeedbackBase { get; }

    public bool HasHeader { get; set; }

    public bool HasIcon { get; set; }

    public ImageSource? Icon { get; set; }

    public Entries.ProgressFeedback ProgressDetails { get; }
}
