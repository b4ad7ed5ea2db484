using System.Threading;

namespace NorveRix.Management.Interfaces.Assistants;

/// <summary>
/// Token sources are looked up by string name, so every caller using the same name shares the same
/// cancellation. RegisterTokenSource and RemoveTokenSource report the outcome as a bool, so check
/// the result. A CancellationToken is a struct copy, but it still observes the source it came from.
/// </summary>
public interface ICancellationTokenAssistant
{
    /// <summary>
    /// Cancels the cancellation token for the specified source name.
    /// </summary>
    /// <param name="sourceName">The name of the cancellation token source.</param>
    void CancelToken(string sourceName);

    /// <summary>
    /// Gets the cancellation token for the specified source name.
    /// </summary>
    /// <param name="sourceName">The name of the cancellation token source.</param>
    /// <returns>The cancellation token associated with the specified source name.</returns>
    CancellationToken GetToken(string sourceName);

    /// <summary>
    /// Registers a cancellation token source with the specified source name.
    /// </summary>
    /// <param name="sourceName">The name of the cancellation token source.</param>
    /// <returns><c>true</c> if the cancellation token source was successfully registered; otherwise, <c>false</c>.</returns>
    bool RegisterTokenSource(string sourceName);

    /// <summary>
    /// Removes the cancellation token source with the specified source name.
    /// </summary>
    /// <param name="sourceName">The name of the cancellation token source.</param>
    /// <returns><c>true</c> if the cancellation token source was successfully removed; otherwise, <c>false</c>.</returns>
    bool RemoveTokenSource(string sourceName);

    /// <summary>
    /// Checks if a cancellation token source with the specified source name exists.
    /// </summary>
    /// <param name="sourceName">The name of the cancellation token source.</param>
    /// <returns><c>true</c> if the cancellation token source exists; otherwise, <c>false</c>.</returns>
    bool TokenSourceExists(string sourceName);
}
