namespace NorveRix.Models.Anime;

/// <summary>
///     The titles of an anime besides its main title, by kind.
/// </summary>
public sealed class DomainAnimeTitles
{
    public List<string> English { get; set; } = [];

    public bool HasEnglish => English.Count > 0;

    public bool HasJapanese => Japanese.Count > 0;

    public bool HasSynonyms => Synonyms.Count > 0;

    public List<string> Japanese { get; set; } = [];

    public List<string> Synonyms { get; set; } = [];

    /// <summary>
    ///     All titles of every kind in one list.
    /// </summary>
    public List<string> GetAllTitles()
    {
        return [.. English, .. Japanese, .. Synonyms];
    }
}
