using Microsoft.UI.Xaml;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Enumerations;
using NorveRix.Models.Roots;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;
using VaraniumSharp.FileTransferManager.Enumerations;
using VaraniumSharp.FileTransferManager.Interfaces;
using VaraniumSharp.Interfaces.Wrappers;
using VaraniumSharp.WinUI.Dialog;
using VaraniumSharp.WinUI.Interfaces.Dialogs;
using Serilog;

namespace NorveRix.Management.Managers.MimetoDeleted;

/// <summary>
///     Provides methods related the MimetoDeleted folder
/// </summary>
[AutomaticContainerRegistration(typeof(IMimetoDeletedManager), ServiceReuse.Singleton)]
public sealed class MimetoDeletedManager : IMimetoDeletedManager
{
    private readonly IDialogs _dialogs;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IFileTransferManager _fileTransferManager;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;
    private readonly XamlRootHelper _xamlRootHelper;

    /// <summary>
    /// Stays null until InjectMethods runs; until then the move falls back to the file's own folder
    /// to pick the drive root.
    /// </summary>
    private Func<string, DomainStorageRoot>? _getRootForPathFunc;

    /// <summary>
    ///     Creates a new instance of the <see cref="MimetoDeletedManager" /> type
    /// </summary>
    /// <param name="logger">Specifies the logger instance</param>
    /// <param name="dialogs">Specifies a dialog instance</param>
    /// <param name="xamlRootHelper">Specifies an instance to manage the xaml root of the app</param>
    /// <param name="fileWrapper">Specifies a file wrapper instance to wrap file operations</param>
    /// <param name="directoryWrapper">Specifies a directory wrapper instance to wrap directory operations</param>
    /// <param name="fileTransferManager">Specifies the file transfer manager to transfer files</param>
    public MimetoDeletedManager(ILogger logger, IDialogs dialogs, XamlRootHelper xamlRootHelper,
        IFileTransferManager fileTransferManager, IFileWrapper fileWrapper, IDirectoryWrapper directoryWrapper)
    {
        _logger = logger.ForContext<MimetoDeletedManager>();
        _dialogs = dialogs;
        _xamlRootHelper = xamlRootHelper;
        _fileTransferManager = fileTransferManager;
        _fileWrapper = fileWrapper;
        _directoryWrapper = directoryWrapper;
    }

    /// <inheritdoc />
    public void InjectMethods(Func<string, DomainStorageRoot> getRootForPath)
    {
        _getRootForPathFunc = getRootForPath;
    }

    /// <inheritdoc />
    public async Task<bool> MoveFileToMimetoDeletedAsync(string filePath, string delFolder, bool askForConfirmation = false)
    {
        try
        {
            // Defaults to true so that when no confirmation is asked for, the move goes ahead
            // without a dialog.
            var proceed = true;
            if (askForConfirmation)
            {
                // A dialog needs a XamlRoot; rather than move the file unconfirmed, the call fails
                // and returns false.
                if (_xamlRootHelper.XamlRoot is null)
                {
                    _logger.Error("Could not ask user for confirmation as xamlRoot is null so dialog cannot be displayed");
                    return false;
                }

                proceed = await _dialogs.ShowConfirmationDialog("Delete File",
                        "Are you sure you want to delete the file?\r\n" + filePath,
                        _xamlRootHelper.XamlRoot)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }

            if (!proceed)
            {
                return false;
            }

            var fileInformation = _fileWrapper.GetFileInformation(filePath);
            // The injected function's storage root is preferred, then the file's own folder.
            // Path.GetPathRoot reduces either to the drive, so the recycle folder always sits at
            // the top of that volume, for example D:\ for D:\Anime\Show\ep1.mkv.
            var root = Path.GetPathRoot(_getRootForPathFunc?.Invoke(filePath)?.Directory ?? fileInformation.Folder);
            if (root is null)
            {
                _logger.Error("Could not determine root for {FilePath}", filePath);
                return false;
            }

            // Layout is root, the MimetoDeleted folder, the caller's delFolder, then today's date, so
            // files removed on different days land in separate folders.
            var finalFolderPath = Path.Combine(root, StaticStrings.MimetoDeleted, delFolder,
                DateTime.Now.ToMimetoStandardDate());
            // The dated folder must exist before the move. Creating a directory that already
            // exists is a no-op in the standard Directory API.
            _directoryWrapper.CreateDirectory(finalFolderPath);

            var deletedFile = Path.Combine(finalFolderPath, fileInformation.Filename);
            // Progress is ignored and the move cannot be cancelled once started.
            var moveResult =
                await _fileTransferManager.MoveWithProgressAsync(filePath, deletedFile, _ => { },
                    CancellationToken.None)
                    .ConfigureAwait(continueOnCapturedContext: false);

            // Any result other than Success counts as failure. The source file may then still be
            // in place.
            if (moveResult != TransferResult.Success)
            {
                _logger.Warning("An error occured while moving file {FilePath} to MimetoDeleted", filePath);
                return false;
            }
        }
        catch (Exception e)
        {
            // Every exception is logged and turned into false, so callers only ever see a boolean.
            _logger.Error(e, "An error occurred while moving {FilePath} to MimetoDeleted", filePath);
            return false;
        }

        return true;
    }
}
