namespace NorveRix.Controls.Interfaces.AnimeTitle;

/// <summary>
/// The type the anime title pane is registered and resolved under
/// </summary>
public interface IAnimeTitle;
