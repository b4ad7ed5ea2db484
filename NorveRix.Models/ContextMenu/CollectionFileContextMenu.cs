using Microsoft.UI.Xaml.Controls;
using NorveRix.Models.Files;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ContextMenu;

/// <summary>
///     The context menu of collection files: open them, update them from AniDB, mark them as intentional duplicates,
///     or blacklist them. It acts on the files selected when an item is clicked.
/// </summary>
public sealed class CollectionFileContextMenu
{
    private readonly IContextMenuMethodWrapper _contextMenuMethods;
    private readonly Func<(List<DomainUserFileModel> Files, FileCollection? Collection)> _getSelection;

    public CollectionFileContextMenu(IContextMenuMethodWrapper contextMenuMethods,
        Func<(List<DomainUserFileModel> Files, FileCollection? Collection)> getSelection)
    {
        _contextMenuMethods = contextMenuMethods;
        _getSelection = getSelection;
    }

    /// <summary>
    ///     Builds the menu; marking duplicates needs the collection the files belong to.
    /// </summary>
    public MenuFlyout GetFileMenu()
    {
        var openItem = new MenuFlyoutItem { Text = "Open in Explorer" };
        openItem.Click += (_, _) => _contextMenuMethods.OpenFilesInExplorer(_getSelection().Files);
        var updateItem = new MenuFlyoutItem { Text = "Update from AniDB" };
        updateItem.Click += async (_, _) =>
            await _contextMenuMethods.UpdateFileFromAniDbAsync(_getSelection().Files).ConfigureAwait(false);
        var duplicateItem = new MenuFlyoutItem { Text = "Toggle intentional duplicate" };
        duplicateItem.Click += async (_, _) =>
        {
            var (files, collection) = _getSelection();
            if (collection is not null)
            {
                await _contextMenuMethods.MarkFileAsIntentionalDuplicateAsync(files, collection).ConfigureAwait(false);
            }
        };
        var blacklistItem = new MenuFlyoutItem { Text = "Add to blacklist" };
        blacklistItem.Click += async (_, _) =>
            await _contextMenuMethods.AddFilesToBlacklistAsync(_getSelection().Files, "Blacklisted from the collection")
                .ConfigureAwait(false);

        var menu = new MenuFlyout();
        menu.Items.Add(openItem);
        menu.Items.Add(updateItem);
        menu.Items.Add(duplicateItem);
        menu.Items.Add(blacklistItem);
        return menu;
    }
}
