/*
 * Tracks the first entry of the import flow manager's selected items as this pane's SelectedTicket
 * and raises a property change whenever it changes. The constructor subscribes to that
 * collection's change events, each change recomputes the ticket, and DisposeAsync removes the
 * subscription.
 */
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using NorveRix.Controls.Interfaces.Files;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.FileProcessing;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.Attributes;
using VaraniumSharp.WinUI.CustomPaneBase;
using Task = System.Threading.Tasks.Task;

namespace NorveRix.Controls.ControlsFiles.ImportFlow;

[ExcludeFromCodeCoverage]
[AutomaticContainerRegistration(typeof(IFileImportLog))]
[DisplayComponent(InnerTitle, ContentIdentifier, "File Management", 100, 100, typeof(IFileImportLog))]
public sealed partial class FileImportLog : DisplayComponentBase, IFileImportLog
{
    private const string InnerTitle = "Import Ticket Log";
    /// <summary>
    /// The same identifier goes to both the DisplayComponent attribute and the base constructor.
    /// </summary>
    private const string ContentIdentifier = "c0ce8fcf-6317-43a8-b6cf-1f0a0c590456";

    private ProcessingTicket? mySelectedTicket;
    private readonly IImportFlowManager _importFlowManager;

    public FileImportLog(IImportFlowManager importFlowManager) : base(ContentIdentifier, InnerTitle)
    {
        InitializeComponent();

        _importFlowManager = importFlowManager;
        // The manager's collection keeps this control referenced until DisposeAsync unsubscribes.
        _importFlowManager.SelectedItems.CollectionChanged += SelectedItemsCollectionChanged;
    }

    public ProcessingTicket? SelectedTicket
    {
        get => mySelectedTicket;
        private set
        {
            // A change that leaves the same ticket selected raises no notification.
            if (Equals(mySelectedTicket, value)) return;
            mySelectedTicket = value;
            OnPropertyChanged();
        }
    }

    public async ValueTask DisposeAsync()
    {
        _importFlowManager.SelectedItems.CollectionChanged -= SelectedItemsCollectionChanged;
        await Task.CompletedTask;
    }

    private void SelectedItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Every change recomputes from scratch: an empty selection gives null, and a selection of
        // [A, B] gives A.
        SelectedTicket = _importFlowManager.SelectedItems.Count == 0 ? null : _importFlowManager.SelectedItems[0];
    }
}
