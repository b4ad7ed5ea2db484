/*
 * Keeps a list of custom shaping entries in step with a custom shaping context, and tells
 * listeners when that list changes. The constructor hands the private UpdateFunc to the context.
 * The context calls it with a property name and a JSON string, and each call updates or adds the
 * entry for that property and then raises ShapingChanged. InitFilterOrder fills both the context
 * and the list from stored entries.
 */
using NorveRix.Controls.Interfaces.Context;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using VaraniumSharp.WinUI.Interfaces.CustomPaneBase;
using VaraniumSharp.WinUI.Interfaces.CustomShaping;
using VaraniumSharp.WinUI.CustomShaping;
using VaraniumSharp.WinUI.Shared.ShapingModule;
namespace NorveRix.Controls.Shared.UiBases;

[ExcludeFromCodeCoverage]
public abstract class CustomDataDisplayComponentBase : FullShapingDisplayComponentBase, ICustomShapingDisplayComponent
{
    protected CustomDataDisplayComponentBase(string contentId, string title, ICustomShapingContext shapingContext)
        : base(contentId, title, shapingContext)
    {
        EntriesShapedBy = new();
        // The callback is registered only after the list exists, so UpdateFunc never sees a null
        // list.
        shapingContext.SetUpdateFunc(this.UpdateFunc);
    }

    public List<ShapingEntry> EntriesShapedBy { get; }

    public event EventHandler? ShapingChanged;

    public void InitFilterOrder(List<CustomEntryStorageModel> filterEntries)
    {
        ((ICustomShapingContext)this.ShapingContext).InitCustomFilters(filterEntries);
        // One entry per stored model is appended, in the given order, after the context has
        // received the same list.
        foreach (CustomEntryStorageModel filterEntry in filterEntries)
        {
            this.EntriesShapedBy.Add(new CustomShapingEntry("CustomEntry")
            {
                PropertyName = filterEntry.PropertyName,
                CustomData = filterEntry.CustomData
            });
        }
    }

    private void UpdateFunc(string propertyName, string customJson)
    {
        // Only the first entry with a matching property name is updated. The cast below assumes it
        // is a CustomShapingEntry, as every entry this class adds is.
        ShapingEntry? existingEntry = this.EntriesShapedBy.Find(x => x.PropertyName == propertyName);

        if (existingEntry is not null)
        {
            CustomShapingEntry existingCustom = (CustomShapingEntry)existingEntry;
            if (existingCustom.CustomData is not null)
            {
                existingCustom.CustomData.CustomDataJson = customJson;
            }
            else
            {
                existingCustom.CustomData = new CustomShapingData { CustomDataJson = customJson };
            }
        }
        else
        {
            CustomShapingEntry newEntry = new("CustomEntry")
            {
                PropertyName = propertyName,
                CustomData = new CustomShapingData { CustomDataJson = customJson }
            };
            this.EntriesShapedBy.Add(newEntry);
        }

        this.ShapingChanged?.Invoke(this, EventArgs.Empty);
    }

    double IDisplayComponent.Height { get => base.Height; set => base.Height = value; }
    double IDisplayComponent.Width { get => base.Width; set => base.Width = value; }
}
