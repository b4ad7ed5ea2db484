namespace NorveRix.Models.Season;

/// <summary>
///     A season that anime are stored for, written as its name and year ("Spring 2024").
/// </summary>
public sealed class SeasonDetails
{
    private static readonly Dictionary<string, int> SeasonStartMonth = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Winter"] = 1,
        ["Spring"] = 4,
        ["Summer"] = 7,
        ["Fall"] = 10
    };

    public SeasonDetails(string season, bool hasCollectedAnime)
    {
        Season = season;
        HasCollectedAnime = hasCollectedAnime;
        var parts = season.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 2 && int.TryParse(parts[1], out var year))
        {
            Year = year;
            Month = SeasonStartMonth.GetValueOrDefault(parts[0]);
        }
    }

    public bool HasCollectedAnime { get; }

    /// <summary>
    ///     The month the season starts in; 0 for a season that can't be read.
    /// </summary>
    public int Month { get; }

    public string Season { get; }

    /// <summary>
    ///     0 for a season that can't be read, such as the one to be announced.
    /// </summary>
    public int Year { get; }
}
