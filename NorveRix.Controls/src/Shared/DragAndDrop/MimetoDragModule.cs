/*
 * Connects WinUI drag-and-drop events on an ItemsControl to caller-supplied callbacks. Internal
 * drags carry items implementing IIntegerDragItem as a JSON DragDataCollection in the text format.
 * External drags can carry files, folders, web links or plain text. Drag-over handlers inspect the
 * payload and set AcceptedOperation, while drop handlers work out an insert index from the pointer
 * position and Orientation and pass the data on. Each external type is active only when its
 * extension list, regex or delegate is configured, and the async handlers hold a deferral until
 * their awaited work ends.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.RegularExpressions;
using NorveRix.Controls.Enumerations;
using NorveRix.Models.DragAndDrop;
using NorveRix.Models.Enumerations;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Serilog;
using VaraniumSharp.WinUI.DragAndDrop;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;

namespace NorveRix.Controls.Shared.DragAndDrop;

/// <summary>
/// Configured once through the constructor and init-only delegates, then attached as event
/// handlers; its only mutable state is HandleFolderDrop, Orientation and the ExtensionsToHandle
/// list.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Not used for unit tests.")]
public sealed class MimetoDragModule
{
    /// <summary>
    /// Used for folder drag-over, for internal drag-over when the handler accepts AnyData, and as
    /// the RequestedOperation when this control starts a drag.
    /// </summary>
    private readonly DataPackageOperation _acceptedDragOperation;
    /// <summary>
    /// Reported for accepted file, web-link and text drag-over, for internal drag-over of a
    /// matching entry type, and after a successful drop.
    /// </summary>
    private readonly DataPackageOperation _acceptedDropOperation;
    /// <summary>
    /// Compared with the EntryType of an incoming DragDataCollection; StaticStrings.AnyData accepts
    /// any successfully parsed collection.
    /// </summary>
    private readonly string               _entryTypeHandler;
    private readonly ILogger              _logger;

    public MimetoDragModule(string             entryTypeHandler, DataPackageOperation acceptedDropOperation,
                         DataPackageOperation acceptedDragOperation,
                         ILogger              logger)
    {
        _entryTypeHandler = entryTypeHandler;
        _acceptedDropOperation = acceptedDropOperation;
        _acceptedDragOperation = acceptedDragOperation;
        _logger = logger;

        // An empty extension list and an empty regex leave file and web-link handling off until a
        // caller fills them in.
        ExtensionsToHandle = [];
        WebLinkRegex = string.Empty;

        Orientation = DragTargetOrientation.Automatic;
    }

    /// <summary>
    /// Returns how many of the parsed IDs are already present; text drag-over is refused when that
    /// count equals the ID count. Example: IDs [5, 7] and a result of 2 refuse, a result of 1
    /// accepts. When null the count is 0, so a non-empty list is accepted and an empty one refused.
    /// </summary>
    public Func<List<int>, int>?         DropDuplicateCheckFunc          { get; init; }
    public List<string>                  ExtensionsToHandle              { get; }
    public bool                          HandleFolderDrop                { get; set; }
    public Func<List<DragData>, int, Task>?           InternalDataDropFunc { get; init; }
    /// <summary>
    /// Receives the computed insert index and the dragged entries; returning false refuses the
    /// internal drag, while null or true leaves the decision to the entry-type check.
    /// </summary>
    public Func<int, List<DragData>, bool>?              InternalDragOverFunc { get; init; }
    /// <summary>
    /// Same rule as DropDuplicateCheckFunc but for internal drags: a result equal to the collection
    /// count refuses the drag.
    /// </summary>
    public Func<List<DragData>, int>?                InternalDropDuplicateCheckFunc { get; init; }
    public DragTargetOrientation         Orientation                     { get; set; }
    public Func<IReadOnlyList<IStorageItem>, int, Task>? StorageItemDropHandler { get; init; }
    public Func<string, int?, Task>?                     TextDropHandler        { get; init; }
    /// <summary>
    /// Only its presence enables text handling in drag-over; on drop the raw text goes to
    /// TextDropHandler rather than the parsed IDs.
    /// </summary>
    public Func<string, List<int>>?      TextParsingFunc                 { get; init; }
    public Func<Uri, int, Task>?         WebLinkDropHandler              { get; init; }
    public string                        WebLinkRegex                    { get; init; }

    /// <summary>
    /// Counts columns from the width of the first container including its horizontal margins, then
    /// picks a list or grid calculation. Example: a 500-wide control with 120-wide items and 5 on
    /// each side gives floor(500 / 130) = 3 columns, so the grid calculation is used. Without a
    /// GridViewItem at index 0 it returns 0.
    /// </summary>
    private static int CalculateAutomaticIndex(ItemsControl target, DragEventArgs dragArgs)
    {
        if (target.ContainerFromIndex(0) is not GridViewItem sample)
        {
            return 0;
        }

        var sampleItemWidth = sample.ActualWidth + sample.Margin.Left + sample.Margin.Right;
        var columns = Math.Floor(target.ActualWidth / sampleItemWidth);

        return columns <= 1
                   ? CalculateVerticalInsertIndex(target, dragArgs)
                   : CalculateTableInsertIndex(target, dragArgs);
    }

    /// <summary>
    /// The column is the pointer X within the items panel divided by one item's full width.
    /// Example: X = 275 and width 130 give column 2. The result is clamped to the item count.
    /// </summary>
    private static int CalculateHorizontalInsertIndex(ItemsControl target, DragEventArgs dragArgs)
    {
        var dropPoint = dragArgs.GetPosition(target.ItemsPanelRoot);
        var index = 0;

        if (target.ContainerFromIndex(0) is not GridViewItem sample)
        {
            return index;
        }

        // Width of the target items
        var sampleItemWidth = sample.ActualWidth + sample.Margin.Left + sample.Margin.Right;

        index = Math.Min(target.Items.Count, (int)(dropPoint.X / sampleItemWidth)); //current column

        return Math.Min(target.Items.Count, index);
    }

    /// <summary>
    /// Automatic and any unrecognised Orientation value fall through to the width-based choice.
    /// </summary>
    private int CalculateInsertIndex(ItemsControl target, DragEventArgs dragArgs)
    {
        switch (Orientation)
        {
            case DragTargetOrientation.Horizontal:
                return CalculateHorizontalInsertIndex(target, dragArgs);
            case DragTargetOrientation.Vertical:
                return CalculateVerticalInsertIndex(target, dragArgs);
            case DragTargetOrientation.Table:
                return CalculateTableInsertIndex(target, dragArgs);
            case DragTargetOrientation.Automatic:
            default:
                return CalculateAutomaticIndex(target, dragArgs);
        }
    }

    /// <summary>
    /// Combines the row from the vertical calculation with the column from the horizontal one. That
    /// row already moves down by one when the pointer is in the lower half of an item, so one is
    /// taken off and clamped at 0. Example: 3 columns, vertical result 2 and column 1 give (2 − 1)
    /// × 3 + 1 = 4.
    /// </summary>
    private static int CalculateTableInsertIndex(ItemsControl target, DragEventArgs dragArgs)
    {
        if (target.ContainerFromIndex(0) is not GridViewItem sample)
        {
            return 0;
        }

        var sampleItemWidth = sample.ActualWidth + sample.Margin.Left + sample.Margin.Right;
        var columns = Math.Floor(target.ActualWidth / sampleItemWidth);
        var currentColumn = CalculateHorizontalInsertIndex(target, dragArgs);

        return (int)(Math.Max(CalculateVerticalInsertIndex(target, dragArgs) - 1, 0) * columns) + currentColumn;
    }

    /// <summary>
    /// The row is the pointer Y divided by the full item height and capped at the last index; the
    /// pointer is then measured against that row's container so that the lower half of an item
    /// inserts after it. Example: height 40 and Y = 95 give row 2 with an inner offset of 15, so
    /// the index stays 2; Y = 115 gives an offset of 35, which is over 20, so the index becomes 3.
    /// </summary>
    private static int CalculateVerticalInsertIndex(ItemsControl target, DragEventArgs dragArgs)
    {
        var dropPoint = dragArgs.GetPosition(target.ItemsPanelRoot);
        var index = 0;

        if (target.ContainerFromIndex(0) is not GridViewItem sample)
        {
            return index;
        }

        var sampleItemHeight = sample.ActualHeight + sample.Margin.Top + sample.Margin.Bottom;
        index = Math.Min(target.Items.Count - 1, (int)(dropPoint.Y / sampleItemHeight));

        var sampleItem = (GridViewItem)target.ContainerFromIndex(index);
        var innerOffset = dragArgs.GetPosition(sampleItem);

        if (innerOffset.Y > sampleItemHeight / 2)
        {
            index++;
        }

        // Return the index but don't go past the end of the list
        return Math.Min(target.Items.Count, index);
    }

    /// <summary>
    /// Synchronous pre-check that only tests which formats the DataView contains, without reading
    /// them, so unsupported drags are refused before any deferral is taken. A true result only
    /// means some configured format is present; the async checks decide acceptance.
    /// </summary>
    private bool CheckExternalTypes(DragEventArgs dragArgs)
    {
        if (ExtensionsToHandle.Count != 0 && dragArgs.DataView.Contains(StandardDataFormats.StorageItems))
        {
            return true;
        }

        if (HandleFolderDrop && dragArgs.DataView.Contains(StandardDataFormats.StorageItems))
        {
            return true;
        }

        if (!string.IsNullOrEmpty(WebLinkRegex) && dragArgs.DataView.Contains(StandardDataFormats.WebLink))
        {
            return true;
        }

        return TextParsingFunc != null && dragArgs.DataView.Contains(StandardDataFormats.Text);
    }

    /// <summary>
    /// Accepts when at least one dropped storage item is a folder; plain files alone do not qualify
    /// here.
    /// </summary>
    private async Task<bool> CheckFolderStorageItemsAsync(DragEventArgs dragArgs)
    {
        var storageItems = await dragArgs.DataView.GetStorageItemsAsync();

        if (storageItems.Any(x => x.IsOfType(StorageItemTypes.Folder)))
        {
            dragArgs.AcceptedOperation = _acceptedDragOperation;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts when any item name ends with any configured extension, using a case-sensitive
    /// comparison, so ".mp3" does not match "SONG.MP3".
    /// </summary>
    private async Task<bool> CheckStorageItemsAsync(DragEventArgs dragArgs)
    {
        var storageItems = await dragArgs.DataView.GetStorageItemsAsync();

        if (ExtensionsToHandle.Exists(ext => storageItems.Any(x => x.Name.EndsWith(ext))))
        {
            dragArgs.AcceptedOperation = _acceptedDropOperation;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Text wrapped in braces is read as a serialized DragDataCollection, and missing identifiers
    /// become 0 and are discarded; any other text goes through TextParsingFunc. Malformed JSON
    /// throws, and the caller's catch turns that into a refusal.
    /// </summary>
    private async Task<bool> CheckTextAsync(DragEventArgs dragArgs)
    {
        var text = await dragArgs.DataView.GetTextAsync();
        List<int> items;

        // Is this delegated drag data? then deserialize it
        if (text.StartsWith('{') && text.EndsWith('}'))
        {
            var dragData = JsonSerializer.Deserialize(text, DragDataCollectionJsonContext.Default.DragDataCollection);

            items = dragData?.Collection.Select(x => x.IntegerIdentifier ?? 0).Where(x => x != 0)
                             .ToList() ??
                    [];
        }
        else
        {
            items = TextParsingFunc?.Invoke(text) ?? [];
        }

        if ((DropDuplicateCheckFunc?.Invoke(items) ?? 0) != items.Count)
        {
            dragArgs.AcceptedOperation = _acceptedDropOperation;

            return true;
        }

        return false;
    }

    /// <summary>
    /// The regex is matched against the absolute URI with a one-minute timeout; a timeout exception
    /// reaches the caller's catch and refuses the drag.
    /// </summary>
    private async Task<bool> CheckWebLinkAsync(DragEventArgs dragArgs)
    {
        var address = await dragArgs.DataView.GetWebLinkAsync();

        if (Regex.IsMatch(address.AbsoluteUri, WebLinkRegex, RegexOptions.None, TimeSpan.FromMinutes(1)))
        {
            dragArgs.AcceptedOperation = _acceptedDropOperation;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs as an async void event handler, so its own catch is the only place its exceptions are
    /// handled. Every path that reaches the async checks leaves AcceptedOperation set, either by an
    /// accepting check or by the None fallback.
    /// </summary>
    public async void OnExternalDragOver(object sender, DragEventArgs e)
    {
        if (!CheckExternalTypes(e))
        {
            e.AcceptedOperation = DataPackageOperation.None;
            return;
        }

        // The deferral keeps the drag operation waiting while the payload is read asynchronously;
        // the finally block releases it on every path, including the early returns.
        var def = e.GetDeferral();

        try
        {
            var handled = false;
            // The checks below run in a fixed order of files, then folders, then web links, then
            // text, and stop at the first one that accepts.
            var hasExtensionsToHandle = ExtensionsToHandle.Count != 0;
            var hasStorageItems = e.DataView.Contains(StandardDataFormats.StorageItems);

            if (hasExtensionsToHandle && hasStorageItems)
            {
                handled = await CheckStorageItemsAsync(e)
                                .ConfigureAwait(true);
            }

            if (handled)
            {
                return;
            }

            if (HandleFolderDrop && e.DataView.Contains(StandardDataFormats.StorageItems))
            {
                handled = await CheckFolderStorageItemsAsync(e)
                                .ConfigureAwait(true);
            }

            if (handled)
            {
                return;
            }

            var hasWebLinkRegex = !string.IsNullOrEmpty(WebLinkRegex);
            var hasWeb = e.DataView.Contains(StandardDataFormats.WebLink);

            if (hasWebLinkRegex && hasWeb)
            {
                handled = await CheckWebLinkAsync(e)
                                .ConfigureAwait(true);
            }

            if (handled)
            {
                return;
            }

            var hasTextParse = TextParsingFunc != null;
            var hasText = e.DataView.Contains(StandardDataFormats.Text);

            if (hasTextParse && hasText)
            {
                handled = await CheckTextAsync(e)
                                .ConfigureAwait(true);
            }

            if (handled)
            {
                return;
            }

            // None of the enabled checks accepted, for example files with no matching extension
            // and no other usable format.
            e.AcceptedOperation = DataPackageOperation.None;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred during the DragOver operation");
            e.AcceptedOperation = DataPackageOperation.None;
        }
        finally
        {
            def.Complete();
        }
    }

    /// <summary>
    /// The sender must be the ItemsControl that receives the drop, because the cast feeds the index
    /// calculation. The three processors run in sequence with the same index, and each acts only on
    /// its own format, so a payload carrying several formats can reach more than one handler.
    /// </summary>
    public async void OnExternalDrop(object sender, DragEventArgs e)
    {
        if (!CheckExternalTypes(e))
        {
            e.AcceptedOperation = DataPackageOperation.None;
            return;
        }

        // Defer the drag-and-drop operation
        var def = e.GetDeferral();

        try
        {
            var index = CalculateInsertIndex((ItemsControl)sender, e);

            await ProcessStorageItemDropAsync(e, index)
                .ConfigureAwait(true);
            await ProcessWebLinkDropAsync(e, index)
                .ConfigureAwait(true);
            await ProcessTextDropAsync(e, index)
                .ConfigureAwait(true);

            // Reached only after all processors finish; if one throws, the error is logged and
            // AcceptedOperation keeps whatever value drag-over left.
            e.AcceptedOperation = _acceptedDropOperation;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred during the external drop operation");
        }

        // Completed after the catch rather than in a finally block, which still covers both the
        // success and the logged-failure paths.
        def.Complete();
    }

    /// <summary>
    /// Items that do not implement IIntegerDragItem are skipped. The rest are serialized as JSON
    /// into the text format, which is the form that the brace checks and internal handlers expect,
    /// so an all-skipped selection still sends an empty collection.
    /// </summary>
    public void OnIntegerTypeDragItemStarting(object sender, DragItemsStartingEventArgs e)
    {
        var collection = new List<DragData>();

        foreach (var x in e.Items)
        {
            if (x is not IIntegerDragItem item)
            {
                continue;
            }

            collection.Add(new DragData
            {
                DataType = item.EntryType, IntegerIdentifier = item.Identifier
            });
        }

        var str = JsonSerializer.Serialize(new DragDataCollection(collection));

        e.Data.SetText(str);
        e.Data.RequestedOperation = _acceptedDragOperation;
    }

    /// <summary>
    /// Refusal order: missing text, duplicate check, InternalDragOverFunc, then entry type.
    /// Non-JSON text makes Deserialize throw, which the catch logs and refuses.
    /// </summary>
    public async void OnInternalDragOver(object sender, DragEventArgs e)
    {
        if (!e.DataView.Contains(StandardDataFormats.Text))
        {
            e.AcceptedOperation = DataPackageOperation.None;

            return;
        }

        var def = e.GetDeferral();

        try
        {
            var text = await e.DataView.GetTextAsync().AsTask()
                              .ConfigureAwait(true);
            var dragData = JsonSerializer.Deserialize(text, DragDataCollectionJsonContext.Default.DragDataCollection);

            // A null payload compares 0 with a null count, which is not equal, so it passes this
            // step and is refused later by the entry-type check.
            if ((InternalDropDuplicateCheckFunc?.Invoke(dragData?.Collection ?? []) ?? 0) ==
                dragData?.Collection?.Count)
            {
                e.AcceptedOperation = DataPackageOperation.None;

                return;
            }

            var index = CalculateInsertIndex((ItemsControl)sender, e);

            if (InternalDragOverFunc?.Invoke(index, dragData?.Collection ?? []) == false)
            {
                e.AcceptedOperation = DataPackageOperation.None;

                return;
            }

            // With the AnyData handler any parsed collection is accepted with the drag operation;
            // otherwise the collection's EntryType must equal the handler string and the drop
            // operation is reported.
            switch (dragData)
            {
                case not null when _entryTypeHandler == StaticStrings.AnyData:
                    e.AcceptedOperation = _acceptedDragOperation;

                    break;
                default:
                    e.AcceptedOperation = dragData?.EntryType == _entryTypeHandler
                                              ? _acceptedDropOperation
                                              : DataPackageOperation.None;

                    break;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred during the DragOver operation");
            e.AcceptedOperation = DataPackageOperation.None;
        }
        finally
        {
            def.Complete();
        }
    }

    /// <summary>
    /// Drops are accepted only when both the parsed collection and InternalDataDropFunc exist; the
    /// insert index is computed before that check but used only when the callback runs.
    /// </summary>
    public async void OnInternalDrop(object sender, DragEventArgs e)
    {
        if (!e.DataView.Contains(StandardDataFormats.Text))
        {
            e.AcceptedOperation = DataPackageOperation.None;

            return;
        }

        // Defer the drag-and-drop operation
        var def = e.GetDeferral();

        try
        {
            var text = await e.DataView.GetTextAsync().AsTask()
                              .ConfigureAwait(true);

            var dragData =
                JsonSerializer.Deserialize(text, DragDataCollectionJsonContext.Default.DragDataCollection);

            var index = CalculateInsertIndex((ItemsControl)sender, e);

            if (InternalDataDropFunc is null || dragData is null)
            {
                e.AcceptedOperation = DataPackageOperation.None;

                return;
            }

            await InternalDataDropFunc(dragData.Collection, index)
                .ConfigureAwait(true);

            e.AcceptedOperation = _acceptedDropOperation;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred during the drop operation");
        }
        finally
        {
            def.Complete();
        }
    }
    
    /// <summary>
    /// Makes two separate handler calls with the same index: first with the files whose names end
    /// in a configured extension, then with the folders when HandleFolderDrop is set. Each call
    /// happens only when its filtered list is non-empty.
    /// </summary>
    private async Task ProcessStorageItemDropAsync(DragEventArgs dragArgs, int index)
    {
        if (ExtensionsToHandle.Count != 0    &&
            StorageItemDropHandler != null   &&
            dragArgs.DataView.Contains(StandardDataFormats.StorageItems))
        {
            var storageItems = await dragArgs.DataView.GetStorageItemsAsync().AsTask()
                                             .ConfigureAwait(true);

            var filteredItems = storageItems.Where(x => ExtensionsToHandle.Exists(ext => x.Name.EndsWith(ext)))
                                            .ToList();

            if (filteredItems.Count != 0)
            {
                await StorageItemDropHandler(filteredItems, index)
                    .ConfigureAwait(true);
            }
        }

        // Folder Drop
        if (!HandleFolderDrop                  ||
            StorageItemDropHandler == null     ||
            !dragArgs.DataView.Contains(StandardDataFormats.StorageItems))
        {
            return;
        }
        
        // The storage items are read again here rather than reused, because the extension pass
        // above is skipped when no extensions are configured.
        var folderStorageItems = await dragArgs.DataView.GetStorageItemsAsync().AsTask()
            .ConfigureAwait(true);
                
        var folderItems = folderStorageItems.Where(x => x.IsOfType(StorageItemTypes.Folder))
            .ToList();

        if (folderItems.Count != 0)
        {
                await StorageItemDropHandler(folderItems, index)
                    .ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Brace-wrapped text is treated as an internal payload only when InternalDataDropFunc is set;
    /// after a successful handoff it returns, so TextDropHandler does not also see that text. JSON
    /// that fails to parse throws out to the drop handler's catch.
    /// </summary>
    private async Task ProcessTextDropAsync(DragEventArgs dragArgs, int index)
    {
        if (!dragArgs.DataView.Contains(StandardDataFormats.Text))
        {
            return;
        }

        var text = await dragArgs.DataView.GetTextAsync().AsTask()
                                 .ConfigureAwait(true);

        if (text.StartsWith('{') &&
            text.EndsWith('}')   &&
            InternalDataDropFunc != null)
        {
            var dragData =
                JsonSerializer.Deserialize(text, DragDataCollectionJsonContext.Default.DragDataCollection);

            if (dragData != null)
            {
                await InternalDataDropFunc(dragData.Collection, index)
                    .ConfigureAwait(true);

                return;
            }
        }

        // Text that was not treated as a drag payload above is handed to the text handler when
        // both callbacks are set.
        if (TextParsingFunc != null && TextDropHandler != null)
        {
            await TextDropHandler(text, index)
                .ConfigureAwait(true);
        }
    }

    /// <summary>
    /// The regex is not matched again at drop time; here a non-empty WebLinkRegex only switches
    /// link handling on, and pattern matching happens in drag-over.
    /// </summary>
    private async Task ProcessWebLinkDropAsync(DragEventArgs dragArgs, int index)
    {
        if (string.IsNullOrEmpty(WebLinkRegex)             ||
            WebLinkDropHandler == null                     ||
            !dragArgs.DataView.Contains(StandardDataFormats.WebLink))
        {
            return;
        }

        var address = await dragArgs.DataView.GetWebLinkAsync().AsTask()
                                    .ConfigureAwait(true);

        // A null link is skipped silently instead of being passed to the handler.
        if (address != null)
        {
            await WebLinkDropHandler(address, index)
                .ConfigureAwait(true);
        }
    }
}
