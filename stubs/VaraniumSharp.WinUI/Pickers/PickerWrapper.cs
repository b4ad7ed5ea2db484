// Stand-in for VaraniumSharp.WinUI's PickerWrapper (VaraniumSharp is not served here).
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.WinUI.Interfaces.Pickers;
using Windows.Storage;

namespace VaraniumSharp.WinUI.Pickers;

/// <summary>
///     Pickers need the desktop host's window, which does not run here: every pick is answered as cancelled.
/// </summary>
[AutomaticContainerRegistration(typeof(IPickerWrapper), ServiceReuse.Singleton)]
public sealed class PickerWrapper : IPickerWrapper
{
    public Task<StorageFolder?> PickFolderAsync() => Task.FromResult<StorageFolder?>(null);

    public Task<StorageFile?> PickSaveFileAsync(KeyValuePair<string, List<string>> fileType, string suggestedFileName) =>
        Task.FromResult<StorageFile?>(null);

    public Task<StorageFile?> PickSingleFileToOpenAsync(List<string> fileExtensions) => Task.FromResult<StorageFile?>(null);
}
