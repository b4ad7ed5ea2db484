namespace NorveRix.Controls.Interfaces.Context;

/// <summary>
/// A context that lets go of what it holds when its pane closes
/// </summary>
public interface IDisposableContext
{
    /// <summary>
    /// Unhooks the context and hands back the entries it holds
    /// </summary>
    ValueTask DisposeAsync();
}
