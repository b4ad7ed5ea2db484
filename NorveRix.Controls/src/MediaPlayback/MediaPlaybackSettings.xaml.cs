/*
 * Hosts the media playback settings as a settings-pane control: it keeps the injected context and
 * reports fixed placement values through ISettingControl.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using VaraniumSharp.WinUI.Interfaces.SettingPane;

namespace NorveRix.Controls.MediaPlayback;

public sealed partial class MediaPlaybackSettings : UserControl, ISettingControl
{
    public MediaPlaybackSettings(MediaPlaybackSettingsContext mediaPlaybackSettingsContext)
    {
        InitializeComponent();

        Context = mediaPlaybackSettingsContext;
    }

    #region Properties

    public MediaPlaybackSettingsContext Context { get; }

    #endregion

    #region ISettingControl Properties

    /// <summary>
    /// The control's position and heading within its navigation entry.
    /// </summary>
    public int ControlIndex => 2;
    public string ControlTitle => "Media Playback";

    /// <summary>
    /// This entry takes its title from the General configuration category and shows the Play
    /// symbol.
    /// </summary>
    public int NavigationEntryIndex => 2;
    public string NavigationEntryTitle => Models.Enumerations.ConfigurationCategories.General;
    public Symbol NavigationGlyph => Symbol.Play;

    #endregion
}
