using Microsoft.UI.Xaml.Controls;
using NorveRix.Models.Interfaces;

namespace NorveRix.Models.ContextMenu;

/// <summary>
///     The context menu of a watch history entry: push it to AniDB, change when it was watched, or delete it.
/// </summary>
public sealed class WatchHistoryContextMenu
{
    private readonly int _entryId;
    private readonly bool _synchronizedWithAnidb;
    private readonly IWatchMethodRelay _watchMethodRelay;

    public WatchHistoryContextMenu(IWatchMethodRelay watchMethodRelay, int entryId, bool synchronizedWithAnidb)
    {
        _watchMethodRelay = watchMethodRelay;
        _entryId = entryId;
        _synchronizedWithAnidb = synchronizedWithAnidb;
    }

    /// <summary>
    ///     Builds the menu; pushing to AniDB is offered only for an entry that is not there yet.
    /// </summary>
    public MenuFlyout GetHistoryMenu()
    {
        var pushItem = new MenuFlyoutItem { Text = "Push to AniDB", IsEnabled = !_synchronizedWithAnidb };
        pushItem.Click += async (_, _) => await _watchMethodRelay.PushEntryToAnidbAsync(_entryId).ConfigureAwait(false);
        var changeDateItem = new MenuFlyoutItem { Text = "Change date and time" };
        changeDateItem.Click += async (_, _) =>
            await _watchMethodRelay.ChangeEntryDateAndTimeAsync(_entryId).ConfigureAwait(false);
        var deleteItem = new MenuFlyoutItem { Text = "Delete entry" };
        deleteItem.Click += async (_, _) => await _watchMethodRelay.DeleteWatchEntryAsync(_entryId).ConfigureAwait(false);

        var menu = new MenuFlyout();
        menu.Items.Add(pushItem);
        menu.Items.Add(changeDateItem);
        menu.Items.Add(deleteItem);
        return menu;
    }
}
