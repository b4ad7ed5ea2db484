/*
 * Hands out cancellation tokens by name from one shared dictionary of token sources, so callers
 * that use the same name share one source and can cancel each other's work. GetToken creates a
 * source on first use, CancelToken cancels it, and RemoveTokenSource drops it from the dictionary
 * without cancelling it.
 */
using System.Collections.Concurrent;
using NorveRix.Management.Interfaces.Assistants;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.CancellationTokens;

[AutomaticContainerRegistration(typeof(ICancellationTokenAssistant), Reuse = ServiceReuse.Singleton)]
public sealed class CancellationTokenAssistant : ICancellationTokenAssistant
{
    private readonly ConcurrentDictionary<string, CancellationTokenSource> _tokenList = [];

    /// <summary>
    /// An unknown name leaves item null, so the call does nothing.
    /// </summary>
    public void CancelToken(string sourceName)
    {
        _tokenList.TryGetValue(sourceName, out var item);
        item?.Cancel();
    }

    public CancellationToken GetToken(string sourceName)
    {
        // Another thread can remove the entry between this check and the indexer below.
        if (!TokenSourceExists(sourceName))
            RegisterTokenSource(sourceName);

        return _tokenList[sourceName].Token;
    }

    public bool RegisterTokenSource(string sourceName)
    {
        if (TokenSourceExists(sourceName))
            return false;

        // If another thread adds the same name after the check, TryAdd returns false and the new
        // source is discarded.
        return _tokenList.TryAdd(sourceName, new CancellationTokenSource());
    }

    public bool RemoveTokenSource(string sourceName)
    {
        if (!TokenSourceExists(sourceName))
            return false;

        return _tokenList.TryRemove(sourceName, out _);
    }

    public bool TokenSourceExists(string sourceName)
    {
        return _tokenList.ContainsKey(sourceName);
    }
}
