using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Xaml.Controls;
using VaraniumSharp.WinUI.Collections;
using VaraniumSharp.WinUI.CustomShaping;
using VaraniumSharp.WinUI.FilterModule;
using VaraniumSharp.WinUI.GroupModule;
using VaraniumSharp.WinUI.SortModule;

namespace NorveRix.Controls.Interfaces.Context;

/// <summary>
/// Creates the definition for a custom shaping context
/// </summary>
public interface ICustomShapingContext : IShapingContext
{
    /// <summary>
    /// Initializes custom filter controls read from settings
    /// </summary>
    /// <param name="filterEntries">The entries to use</param>
    void InitCustomFilters(List<CustomEntryStorageModel> filterEntries);

    /// <summary>
    /// Provides an update function to the context to allow for
    /// changes to be stored
    /// </summary>
    /// <param name="updateFunc">The function to call when changes occur</param>
    void SetUpdateFunc(Action<string, string?> updateFunc);
}
