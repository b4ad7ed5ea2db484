/*
 * Describes one searchable entry. The constructor starts the title and both lists empty, so object
 * initializers that omit them leave no nulls.
 */
namespace NorveRix.Management.Managers.Indexing.Base;

public sealed class IndexItem
{
    public IndexItem()
    {
        AlternativeTitles = new List<string>();
        Genres = new List<string>();
        Title = string.Empty;
    }

    public List<string> AlternativeTitles { get; init; }

    public List<string> Genres { get; init; }

    public int Id { get; init; }

    public string Title { get; init; }
}
