namespace NorveRix.Controls.Interfaces.AnimeSearch;

/// <summary>
/// The type the anime search box pane is registered and resolved under
/// </summary>
public interface ISearchBox;
