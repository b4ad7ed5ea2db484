namespace NorveRix.Controls.ControlsFiles.ImportFlow.Feedback;

using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using NorveRix.Controls.Shared.UiBases;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.FileProcessing;

/// <summary> Base of the import flow's details panes: each shows a part of the ticket selected in the import flow. </summary>
[ExcludeFromCodeCoverage]
public abstract class ImportDetailsBase : DisplayComponentBase
{
    private readonly IImportFlowManager _importFlowManager;

    protected ImportDetailsBase(string contentId, string title, IImportFlowManager importFlowManager)
        : base(contentId, title)
    {
        _importFlowManager = importFlowManager;
        _importFlowManager.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
        Ticket = _importFlowManager.SelectedItems.FirstOrDefault();
    }

    /// <summary> The selected ticket; null while none is selected. </summary>
    public ProcessingTicket? Ticket { get; private set; }

    public override ValueTask DisposeAsync()
    {
        _importFlowManager.SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;
        return base.DisposeAsync();
    }

    /// <summary> Takes the first selected ticket as the one shown. </summary>
    protected virtual void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        Ticket = _importFlowManager.SelectedItems.FirstOrDefault();
        OnPropertyChanged(nameof(Ticket));
    }
}
