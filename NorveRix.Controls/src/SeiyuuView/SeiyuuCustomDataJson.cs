namespace NorveRix.Controls.SeiyuuView;

/// <summary>
/// The seiyuu view's toggles, kept with the pane's custom shaping data.
/// </summary>
public sealed class SeiyuuCustomDataJson
{
    public bool AnimeAllowed { get; set; } = true;

    public bool CharacterAllowed { get; set; } = true;
}
