// Stand-in for VaraniumSharp.WinUI's collection view interface (VaraniumSharp is not served here).
namespace VaraniumSharp.WinUI.Interfaces.Collections;

/// <summary>
///     A view over a source collection: adding and clearing go to the source, and a deferral holds the view's
///     refresh until it is disposed.
/// </summary>
public interface IGroupingCollectionView
{
    void Add(object item);

    void Clear();

    IDisposable DeferRefresh();
}
