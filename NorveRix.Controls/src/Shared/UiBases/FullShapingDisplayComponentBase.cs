using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml.Controls;
using NorveRix.Controls.Interfaces.Context;
using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.SortModule;

namespace NorveRix.Controls.Shared.UiBases;

/// <summary>
/// Pane whose grid is sorted, grouped and filtered through its shaping context's modules.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class FullShapingDisplayComponentBase : DisplayComponentBase
{
    protected FullShapingDisplayComponentBase(string contentId, string title, IShapingContext shapingContext)
        : base(contentId, title)
    {
        ShapingContext = shapingContext;
    }

    public FilterablePropertyModule FilterablePropertyModule => ShapingContext.FilterablePropertyModule;

    public GroupingPropertyModule GroupingPropertyModule => ShapingContext.GroupingPropertyModule;

    public IShapingContext ShapingContext { get; }

    public SortablePropertyModule SortablePropertyModule => ShapingContext.SortablePropertyModule;

    public override async ValueTask DisposeAsync()
    {
        await ShapingContext.DisposeAsync().ConfigureAwait(true);
        await base.DisposeAsync().ConfigureAwait(true);
    }

    /// <summary>
    /// Builds the context's collection view and modules over the grid, then tells the bindings.
    /// </summary>
    protected async Task InitAsync(GridView sortingGrid)
    {
        await ShapingContext.InitAsync(sortingGrid).ConfigureAwait(true);
        OnPropertyChanged(nameof(FilterablePropertyModule));
        OnPropertyChanged(nameof(GroupingPropertyModule));
        OnPropertyChanged(nameof(SortablePropertyModule));
    }
}
