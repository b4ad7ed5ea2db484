/*
 * Displays the feedback manager's entries as controls stacked in a panel and keeps that panel in
 * step with the manager. The constructor builds a control for every entry that already exists,
 * then subscribes to the manager's add and remove events. Those handlers queue their work on the
 * dispatcher queue, and each control is also kept in a list so a later removal can find it by its
 * entry. DisposeAsync unsubscribes both handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Converters;
using NorveRix.Controls.Interfaces.Feedback;
using NorveRix.Controls.Shared.ResourcePathBuilder;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Managers.FeedbackManager.FeedbackEntries;
using NorveRix.Models;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;

namespace NorveRix.Controls.Feedback;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IFeedback))]
[DisplayComponent("Feedback", ContentIdentifier, InnerTitle, contentType: typeof(IFeedback))]
public sealed partial class Feedback : DisplayComponentBase, IFeedback, IDisplayComponent, IAsyncDisposable
{
    private const string InnerTitle = "Feedback";
    /// <summary>
    /// This identifier goes both to the base constructor and to the DisplayComponent attribute on
    /// the class.
    /// </summary>
    private const string ContentIdentifier = "52d47e2a-ee36-4934-ab8b-516686efc2cb";
    private readonly DispatcherQueueHelper _dispatcherQueueHelper;
    /// <summary>
    /// Holds every control CreateControl has built, in creation order; removal finds a control here
    /// by matching its FeedbackBase.
    /// </summary>
    private readonly List<IFeedbackControl> _feedbackControls;
    private readonly ILogger _logger;

    public Feedback(IFeedbackManager feedbackManager, ILogger logger, DispatcherQueueHelper dispatcherQueueHelper) : base(ContentIdentifier, InnerTitle)
    {
        _dispatcherQueueHelper = dispatcherQueueHelper;
        // This must run before SetupControls, because CreateControl adds children to
        // FeedbackPanel.
        InitializeComponent();
        _logger = logger.ForContext<Feedback>();

        _feedbackControls = [];
        FeedbackManager = feedbackManager;
        // Existing entries are built before the event handlers are attached, so they are shown
        // without going through the dispatcher queue.
        SetupControls();

        FeedbackManager.EntryAdded += FeedbackManagerOnEntryAdded;
        FeedbackManager.EntryRemoved += FeedbackManagerOnEntryRemoved;
    }

    public IFeedbackManager FeedbackManager { get; }

    public ValueTask DisposeAsync()
    {
        FeedbackManager.EntryAdded -= FeedbackManagerOnEntryAdded;
        FeedbackManager.EntryRemoved -= FeedbackManagerOnEntryRemoved;
        return ValueTask.CompletedTask;
    }

    private void CreateControl(FeedbackBase feedbackEntry)
    {
        UserControl? control = null;

        ImageSource? headerIcon = null;
        // A string Icon takes precedence, and its ".svg" ending picks the SVG loading path:
        // "a.svg" gives true, "a.png" gives false.
        if (feedbackEntry.Icon is not null)
            headerIcon = BindConverters.GetInternalImageByPath(ResourcePathBuilder.GetFeedbackIconPath(feedbackEntry.Icon), feedbackEntry.Icon.EndsWith(".svg"));

        // The enum icon is used only when no string Icon was set.
        if (feedbackEntry.Icon is null && feedbackEntry.IconEnum.HasValue)
        {
            var iconPath = GetIconForEnumeration(feedbackEntry.IconEnum.Value);
            if (iconPath is not null)
                headerIcon = BindConverters.GetInternalImageByPath(iconPath, iconPath.EndsWith(".svg"));
        }

        if (feedbackEntry is ProgressFeedback)
            control = new Controls.ProgressFeedback(feedbackEntry);

        // These are separate ifs, so an entry that matches more than one type keeps the control
        // from the last match.
        if (feedbackEntry is CloseableFeedback)
        {
            var closable = new Controls.CloseableFeedback(feedbackEntry);
            // Closing removes the entry from the manager, which raises EntryRemoved; that handler
            // then takes the control out of the panel.
            closable.RequestClose += (_, _) => FeedbackManager.RemoveEntry(feedbackEntry);
            control = closable;
        }

        if (feedbackEntry is TimedFeedback)
        {
            var timed = new Controls.TimedFeedback(feedbackEntry);
            timed.RequestClose += (_, _) => FeedbackManager.RemoveEntry(feedbackEntry);
            control = timed;
        }

        // An entry of any other type gets no control and is skipped without logging.
        if (control is not IFeedbackControl feedbackControl)
            return;

        feedbackControl.HasIcon = headerIcon != null;
        feedbackControl.HasHeader = !string.IsNullOrEmpty(feedbackEntry.Header);
        feedbackControl.Icon = headerIcon;

        _feedbackControls.Add(feedbackControl);
        FeedbackPanel.Children.Add(control);
    }

    private void FeedbackManagerOnEntryAdded(object? sender, FeedbackBase e)
    {
        // If DispatchQueue is null, the new entry is not shown, and TryEnqueue's result is not
        // checked.
        _dispatcherQueueHelper.DispatchQueue?.TryEnqueue(() => CreateControl(e));
    }

    private void FeedbackManagerOnEntryRemoved(object? sender, FeedbackBase e)
    {
        // The lookup runs on the dispatcher queue after any control creation queued before it.
        _dispatcherQueueHelper.DispatchQueue?.TryEnqueue(() =>
        {
            var control = _feedbackControls.Find(x => x.FeedbackBase == e);
            if (control is null)
            {
                _logger.Debug("Attempted to remove a feedback control that does not exist. Requested feedback entry header was {Header}", e.Header);
                return;
            }

            // The list holds the interface type, but the panel needs the UserControl to remove it.
            if (control is not UserControl userControl)
            {
                _logger.Debug("Control for {Header} could not be cast to a UserControl", e.Header);
                return;
            }

            FeedbackPanel.Children.Remove(userControl);
        });
    }

    /// <summary>
    /// Only Anidb has a path; any other value gives null, so that entry has no icon.
    /// </summary>
    private static string? GetIconForEnumeration(FeedbackIcons icon) => icon switch
    {
        FeedbackIcons.Anidb => StaticIconPaths.AnidbIcon,
        _ => null
    };

    private void SetupControls()
    {
        foreach (var feedbackEntry in FeedbackManager.FeedbackEntries)
            CreateControl(feedbackEntry);
    }
}
