namespace NorveRix.Controls.Interfaces.CharacterView;

/// <summary>
/// The type the character view pane is registered and resolved under
/// </summary>
public interface ICharacterView;
