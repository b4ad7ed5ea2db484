namespace NorveRix.Management.Interfaces.Wrappers;

/// <summary>
/// Defines a wrapper for clipboard operations, allowing for easier testing and abstraction.
/// </summary>
public interface IClipboardWrapper
{
    /// <summary>
    /// Sets the provided text to the clipboard.
    /// </summary>
    /// <param name="text">Text to copy to the clipboard.</param>
    void CopyText(string text);

    /// <summary>
    /// Gets the text from the clipboard asynchronously.
    /// </summary>
    /// <returns>The text retrieved from the clipboard.</returns>
    Task<string> GetTextAsync();
}
