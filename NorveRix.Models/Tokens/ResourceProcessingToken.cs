using System.ComponentModel;
using NorveRix.Models.Enumerations;
using VaraniumSharp.Interfaces.Caching;

namespace NorveRix.Models.Tokens;

/// <summary>
///     A token that has to be held to work on a drive, or to work at all, so only so much work runs at once.
/// </summary>
public sealed class ResourceProcessingToken : INotifyPropertyChanged, ICacheEntry
{
    private static int _lastId;

    /// <summary>
    ///     The drive a drive token is for.
    /// </summary>
    public char? DriveLetter { get; init; }

    /// <summary>
    ///     Who holds the token; the token manager while nobody has borrowed it.
    /// </summary>
    public string Holder { get; set; } = string.Empty;

    /// <summary>
    ///     A number of the token's own, given in the order the tokens are made.
    /// </summary>
    public int Id { get; } = Interlocked.Increment(ref _lastId);

    public string Name { get; init; } = string.Empty;

    public int TokenNumber { get; init; }

    public TokenType Type { get; init; }

    public event PropertyChangedEventHandler? PropertyChanged;
}
