namespace NorveRix.Controls.ControlsFiles.ImportFlow.ErrorHandlers;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Management.Assistants.PathBuilder;
using Management.Interfaces.Caches;
using Management.Interfaces.Managers;
using Management.Interfaces.Wrappers;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Models.DisplayModels;
using Models.Enumerations;
using Models.FileProcessing;
using Models.Interfaces;
using Shared.UiBases;
using VaraniumSharp.Attributes;
using VaraniumSharp.Interfaces.GenericHelpers;
using VaraniumSharp.WinUI;
using VaraniumSharp.WinUI.CustomPaneBase;

/// <summary>
/// Exposes AVDump values for copying to the clipboard.
/// </summary>
[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(AvDumpHandler))]
[DisplayComponent(InnerTitle,
    ContentIdentifier,
    "Import Flow Error Handlers",
    100d,
    100d,
    typeof(AvDumpHandler))]
public sealed partial class AvDumpHandler : DisplayComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Static property containing the inner title. Used for initialization of the control.
    /// </summary>
    private const string InnerTitle = "AVDump Handler";
    /// <summary>
    /// Static property containing the section identifier. Used for initialization of the control.
    /// </summary>
    private const string ContentIdentifier = "13fe561c-6f5b-44af-a518-8443cc69c3a6";

    private readonly IAnimeCache _animeCache;
    private readonly IClipboardWrapper _clipboardWrapper;
    private readonly IFocusManager _focusManager;
    private readonly IImportFlowManager _importFlowManager;
    private readonly IStaticMethodWrapper _staticMethodWrapper;
    private bool _enableControls;
    private string _feedback;
    private bool _openAccelerator;
    private bool _openNyaa;

    /// <summary>
    /// Constructor for the <see cref="AvDumpHandler"/> class. Takes in the manager responsible for
    /// retrieving items from the import flow for processing.
    /// </summary>
    public AvDumpHandler(IImportFlowManager importFlowManager,
        IFocusManager focusManager,
        IClipboardWrapper clipboardWrapper,
        IAnimeCache animeCache,
        IStaticMethodWrapper staticMethodWrapper) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();

        _importFlowManager = importFlowManager;
        _focusManager = focusManager;
        _clipboardWrapper = clipboardWrapper;
        _animeCache = animeCache;
        _staticMethodWrapper = staticMethodWrapper;
        // These subscriptions keep this control reachable from the manager until DisposeAsync
        // removes them.
        _importFlowManager.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
        _importFlowManager.SelectedProcessingStepStatusChanged += ImportFlowManagerOnProcessingStepStatusChanged;

        // The backing field starts as null, so this assignment raises a change and the text block
        // shows an empty string.
        Feedback = string.Empty;
    }

    /// <summary>
    /// Gets a bool that determines if the controls on this handler should be enabled.
    /// </summary>
    public bool EnableControls
    {
        get => _enableControls;
        private set
        {
            // Assigning the same value returns early, so no redundant PropertyChanged is raised on
            // every status event.
            if (_enableControls == value)
            {
                return;
            }

            _enableControls = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets a value that can be displayed to the user underneath the buttons.
    /// </summary>
    public string Feedback
    {
        get => _feedback;
        private set
        {
            if (string.Equals(_feedback, value, StringComparison.Ordinal))
            {
                return;
            }

            _feedback = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets a value that determines if the accelerator follow link URL should also be opened.
    /// </summary>
    public bool OpenAccelerator
    {
        get => _openAccelerator;
        set
        {
            if (_openAccelerator == value)
            {
                return;
            }

            _openAccelerator = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Gets a value that determines if the nyaa search URL should also be opened.
    /// </summary>
    public bool OpenNyaa
    {
        get => _openNyaa;
        set
        {
            if (_openNyaa == value)
            {
                return;
            }

            _openNyaa = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Unregisters all events.
    /// </summary>
    /// <returns>A <see cref="ValueTask"/>.</returns>
    public ValueTask DisposeAsync()
    {
        // This must mirror the subscriptions made in the constructor.
        _importFlowManager.SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;
        _importFlowManager.SelectedProcessingStepStatusChanged -= ImportFlowManagerOnProcessingStepStatusChanged;

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Responds to the <see cref="UIElement.PointerEntered"/> event for all buttons of this handler.
    /// </summary>
    private void ButtonOnPointerEntered(object sender, PointerRoutedEventArgs e)
    {
        foreach (var ticket in GetTicketsToProcess())
        {
            ticket.HighlightTicket(true);
        }
    }

    /// <summary>
    /// Responds to the <see cref="UIElement.PointerExited"/> event for all buttons of this handler.
    /// </summary>
    private void ButtonOnPointerExited(object sender, PointerRoutedEventArgs e)
    {
        foreach (var ticket in GetTicketsToProcess())
        {
            ticket.HighlightTicket(false);
        }
    }

    /// <summary>
    /// Checks if the Copy AVDump button should be enabled.
    /// </summary>
    private void CheckIfButtonShouldBeEnabled()
    {
        // The buttons and check boxes are enabled only while at least one selected ticket is
        // eligible.
        EnableControls = GetTicketsToProcess().Count > 0;
    }

    /// <summary>
    /// Wrapper that handles retrieving, iterating, and responding to, the button being clicked.
    /// </summary>
    private void CopyAvDumpOnClick(object sender, RoutedEventArgs e)
    {
        // The task is discarded so the click handler returns at once while the pages open and the
        // copy runs.
        _ = HandleAvDumpCopyAsync();
    }

    /// <summary>
    /// Eligible tickets are those that can still be processed, whose AniDB file data step was
    /// Skipped or Failed, and whose payload is an IFileAddPayload with a non-empty AVDump value.
    /// The list is rebuilt on every call, so highlighting, copying and retrying always act on the
    /// selection at that moment.
    /// </summary>
    private List<ProcessingTicket> GetTicketsToProcess()
        => _importFlowManager.SelectedItems
            .Where(x => x is { CanProcess: true, Steps.AniDbFileData: ProcessingStepStatus.Skip or ProcessingStepStatus.Failed }
                        && !string.IsNullOrEmpty((x.Payload as IFileAddPayload)?.AvDumpValue ?? string.Empty)
                        && x.Payload is IFileAddPayload)
            .ToList();

    /// <summary>
    /// Responds to step statuses updating for enabling or disabling the controls.
    /// </summary>
    private void ImportFlowManagerOnProcessingStepStatusChanged(object sender,
        KeyValuePair<FileProcessingStep, ProcessingStepStatus> e)
    {
        // Only changes to the AniDB file data step can change which tickets are eligible.
        if (e.Key is not FileProcessingStep.Udp)
        {
            return;
        }

        CheckIfButtonShouldBeEnabled();
    }

    /// <summary>
    /// Copies the AVDump values of the tickets to the clipboard and opens the related pages.
    /// </summary>
    private async Task HandleAvDumpCopyAsync()
    {
        var tickets = GetTicketsToProcess();
        if (tickets.Count == 0)
        {
            return;
        }

        // Release pages are opened before the clipboard is written. If nothing is focused, only
        // the copy and the optional follow link happen.
        var focusEntry = _focusManager.GetCurrentlyFocusedEntry(DataTypes.Anime);
        AnimeDisplayModel? anime = null;

        if (focusEntry is not null)
        {
            anime = await _animeCache.RetrieveEntryItemAsync(focusEntry.Id).ConfigureAwait(true);
            if (anime is not null)
            {
                // Ids are made distinct before nulls are dropped, so several mappings to the same
                // AniDB id open only one release page. For example, mappings with ids 5, 5, null
                // and 9 open two pages.
                var mappings = anime.Mappings
                    .Select(x => x.DomainAnimeMapping)
                    .Select(x => x.AnidbId)
                    .Distinct()
                    .ToList()
                    .Where(x => x is not null);

                foreach (var anidbId in mappings)
                {
                    var url = UrlPathBuilder.GetAnidbReleaseUrl(anidbId.Value);
                    _staticMethodWrapper.StartProcess(url);
                }
            }
        }

        // The Nyaa search needs a focused anime. If that anime is not in the cache, the search is
        // opened with an empty title.
        if (OpenNyaa && focusEntry is not null)
        {
            var url = UrlPathBuilder.GetNyaaSearchUrl(anime?.DomainAnime.Title ?? string.Empty);
            _staticMethodWrapper.StartProcess(url);
        }

        // The follow link does not depend on any anime, so it opens even when nothing is focused.
        if (OpenAccelerator)
        {
            _staticMethodWrapper.StartProcess(UrlPathBuilder.GetAcceleratorFollowLinkUrl());
        }

        var sb = new StringBuilder();
        foreach (var ticket in tickets)
        {
            if (ticket.Payload is not IFileAddPayload payload) // Error state, no useful payload attached.
            {
                ticket.Log.AddEntry(OperationState.Error, FileProcessingStep.Udp, "Payload is not compatible with AVDump");
                continue;
            }

            // This is cleared only for tickets whose value is actually copied.
            payload.BlockForAvDump = false;
            sb.Append(payload.AvDumpValue);
        }

        _clipboardWrapper.CopyText(sb.ToString());
        // The message depends only on whether an anime was focused, not on whether it was found in
        // the cache.
        Feedback = focusEntry is not null
            ? "AVDump values copied to clipboard."
            : "AVDump values copied to clipboard. Could not open AniDB as no anime is selected.";
    }

    /// <summary>
    /// Retry items for processing.
    /// </summary>
    private void RetryOnClick(object sender, RoutedEventArgs e)
    {
        foreach (var ticket in GetTicketsToProcess())
        {
            // The status is reset before the ticket goes back into the flow. Once it is Pending,
            // the ticket no longer matches the filter in GetTicketsToProcess, so the pointer-exit
            // handler would never clear its highlight; it is cleared here instead.
            ticket.SetStepStatus(FileProcessingStep.Udp, ProcessingStepStatus.Waiting);
            ticket.HighlightTicket(false);
            _importFlowManager.AddTicketBackToFlow(ticket);
        }
    }

    /// <summary>
    /// Responds to items being added to or removed from the import flow. Used to enable or disable the copy AVDump button.
    /// </summary>
    private void SelectedItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        CheckIfButtonShouldBeEnabled();
    }
}
