// Stand-in for VaraniumSharp.WinUI's drag and drop data (VaraniumSharp is not served here).
using System.Text.Json.Serialization;

namespace VaraniumSharp.WinUI.DragAndDrop;

/// <summary>
///     One dragged item: its data type and its identifier.
/// </summary>
public sealed class DragData
{
    public string DataType { get; set; } = string.Empty;

    public int? IntegerIdentifier { get; set; }

    public string? StringIdentifier { get; set; }
}

/// <summary>
///     The dragged items, carried as JSON text in the drag's data package.
/// </summary>
public sealed class DragDataCollection(List<DragData> collection)
{
    public List<DragData> Collection { get; } = collection;

    /// <summary>
    ///     The data type all dragged items share; null when they differ or there are none.
    /// </summary>
    public string? EntryType => Collection.Select(x => x.DataType).Distinct().Count() == 1 ? Collection[0].DataType : null;
}

[JsonSerializable(typeof(DragDataCollection))]
public sealed partial class DragDataCollectionJsonContext : JsonSerializerContext;
