namespace NorveRix.Controls.Interfaces.SeiyuuView;

/// <summary>
/// The type the seiyuu view pane is registered and resolved under
/// </summary>
public interface ISeiyuuView;
