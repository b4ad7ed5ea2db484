namespace NorveRix.Controls.Interfaces.AnimeTitle;

/// <summary>
/// The type the anime alternative titles pane is registered and resolved under
/// </summary>
public interface IAnimeAlternativeTitles;
