/*
 * Wraps the WinRT clipboard behind a singleton interface. Copying puts plain text in a new data
 * package marked for copy, and reading awaits the text of whatever content the clipboard currently
 * holds.
 */
using System.Diagnostics.CodeAnalysis;
using NorveRix.Management.Interfaces.Wrappers;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using Windows.ApplicationModel.DataTransfer;

namespace NorveRix.Management.Wrappers;

[AutomaticContainerRegistration(typeof(IClipboardWrapper), ServiceReuse.Singleton)]
[ExcludeFromCodeCoverage(Justification = "Contains interop methods for WinRT that cannot be tested with XUnit at the moment")]
public sealed class ClipboardWrapper : IClipboardWrapper
{
    public void CopyText(string text)
    {
        var content = new DataPackage { RequestedOperation = DataPackageOperation.Copy };
        content.SetText(text);

        // Replaces the whole clipboard content with this package.
        Clipboard.SetContent(content);
    }

    public async Task<string> GetTextAsync()
    {
        var getTextTask = Clipboard.GetContent().GetTextAsync();
        return await getTextTask;
    }
}
