// Stand-in for VaraniumSharp.WinUI's ShapingPropertyModuleBase (VaraniumSharp is not served here).
using System.Reflection;
using VaraniumSharp.Attributes.Shaping;
using VaraniumSharp.WinUI.Collections;

namespace VaraniumSharp.WinUI.Shared.ShapingModule;

/// <summary>
///     Shapes a collection view by the properties that carry <typeparamref name="TAttribute" />.
/// </summary>
public abstract class ShapingPropertyModuleBase<TAttribute>(GroupingAdvancedCollectionView collectionView)
    where TAttribute : ShapingPropertyAttribute
{
    /// <summary>
    ///     One entry per marked property of the types given to <see cref="GenerateShapingEntries" />.
    /// </summary>
    public List<ShapingEntry> AvailableShapingEntries { get; } = [];

    protected GroupingAdvancedCollectionView CollectionView { get; } = collectionView;

    /// <summary>
    ///     Adds an entry for each public property of the types that carries the attribute (once per property name).
    /// </summary>
    public void GenerateShapingEntries(Type[] types)
    {
        foreach (var property in types.SelectMany(x => x.GetProperties()))
        {
            if (property.GetCustomAttribute<TAttribute>() is not { } attribute ||
                AvailableShapingEntries.Exists(x => x.PropertyName == property.Name))
            {
                continue;
            }

            var entry = CreateEntry();
            entry.PropertyName = property.Name;
            entry.Header = attribute.Header ?? property.Name;
            entry.Tooltip = attribute.Tooltip ?? string.Empty;
            AvailableShapingEntries.Add(entry);
        }

        OnEntriesGenerated();
    }

    protected abstract ShapingEntry CreateEntry();

    protected virtual void OnEntriesGenerated()
    {
    }
}
