// Stand-in for VaraniumSharp.WinUI's IPickerWrapper (VaraniumSharp is not served here).
using Windows.Storage;

namespace VaraniumSharp.WinUI.Interfaces.Pickers;

/// <summary>
///     The desktop host's file and folder pickers; each answers null when the user cancels.
/// </summary>
public interface IPickerWrapper
{
    Task<StorageFolder?> PickFolderAsync();

    /// <summary>
    ///     Asks where to save a file of the type given (a name and its extensions), starting from the suggested name.
    /// </summary>
    Task<StorageFile?> PickSaveFileAsync(KeyValuePair<string, List<string>> fileType, string suggestedFileName);

    Task<StorageFile?> PickSingleFileToOpenAsync(List<string> fileExtensions);
}
