using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using NorveRix.Management.Exceptions;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Settings;
using NorveRix.Models.ExtensionMethods;
using NorveRix.Models.Helpers;
using Murmur3;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.FilesAndFolders;

/// <summary>
/// A singleton, so the exclusion patterns are loaded once in the constructor and reused by every
/// scan.
/// </summary>
[AutomaticContainerRegistration(typeof(IFileAssistant), ServiceReuse.Singleton)]
public sealed class FileAssistant : IFileAssistant
{
    /// <summary>
    /// The fingerprint window for non-subtitle files is 262144 bytes, or 256 KiB.
    /// </summary>
    private const int FingerPrintSize = 262144;
    /// <summary>
    /// The fingerprint window for subtitle files is 2560 bytes.
    /// </summary>
    private const int MicroPrintSize = 2560;

    private readonly Serilog.ILogger _logger;
    private readonly ISettingManager _settingManager;
    private FilepathOptions _options;

    public FileAssistant(ISettingManager settingManager, Serilog.ILogger logger)
    {
        _settingManager = settingManager;
        _logger = logger.ForContext<FileAssistant>();
        LoadInvalidFilePaths();
    }

    /// <summary>
    /// Generates a unique fingerprint for a file by using the initial 256kb of the file.
    /// Subtitle files only use their initial 2.5kb. Other files smaller than 256kb
    /// cannot be fingerprinted.
    /// </summary>
    /// <param name="filePath">The path to the file to process.</param>
    /// <returns>A hexadecimal string representation of the file's fingerprint.</returns>
    public async Task<string> GenerateFingerprintAsync(string filePath)
    {
        await using var fileStream = File.OpenRead(filePath);
        var fileSize = fileStream.Length;
        byte[]? buffer = null;

        // A subtitle file that includes a '.sub' does not require an additional
        // extension portion and should be passed with the lowest size requirements possible.
        if (RegexHelper.SubtitleRegex().IsMatch(filePath))
        {
            buffer = new byte[MicroPrintSize];
            // A subtitle shorter than 2560 bytes is read in full. The rest of the buffer stays
            // zero, so the hash always covers 2560 bytes.
            var startingOffset = fileSize < MicroPrintSize ? (int)fileSize : MicroPrintSize;
            await fileStream.ReadExactlyAsync(buffer, 0, startingOffset).ConfigureAwait(false);
        }
        else if (fileSize >= FingerPrintSize)
        {
            // Generate a file fingerprint from the initial 256kb of the file
            buffer = new byte[FingerPrintSize];
            await fileStream.ReadExactlyAsync(buffer, 0, FingerPrintSize).ConfigureAwait(false);
        }

        // Only a non-subtitle file under 262144 bytes reaches this point.
        if (buffer is null)
            throw new FingerprintException("Could not gather fingerprint data");

        // The seed is fixed at 0. Changing it changes every stored fingerprint.
        var seed = 0;
        var murmur128 = new Murmur3F(ref seed);
        var fingerPrintBytes = murmur128.ComputeHash(buffer);
        return fingerPrintBytes.ToHex();
    }

    public (string, long) GetFolderAndFileSize(string filePath)
    {
        var fileRepresentation = new FileInfo(filePath);

        // DirectoryName should never be null, however if it were it will assume
        // root folder directly surrounding the file.
        return (fileRepresentation.DirectoryName ?? "", fileRepresentation.Length);
    }

    // concept applies to any file, but the scope is limited to media extensions to save on disk time
    public bool IsFilePathValid(string path, string rootPath)
    {
        // Splits on the platform separator, so each folder and the file name are tested on their
        // own.
        var separator = Path.DirectorySeparatorChar;

        // If the root path is empty, validate the entire source path rather than relative to its origin
        var relativePath = string.IsNullOrEmpty(rootPath)
            ? path
            : path.Replace(rootPath, "");

        var splitString = relativePath.Split(separator);

        // Each exclusion entry is a regex, tested unanchored against every path segment. With the
        // default "RECYCLE", a segment "$RECYCLE.BIN" is excluded.
        return !_options.InvalidFolders.Exists(x => splitString.Any(z =>
            Regex.Match(z, x, RegexOptions.None,
                TimeSpan.FromSeconds(30)).Success));
    }

    /// <summary>
    /// Never returns null. On failure it returns false with an empty list.
    /// </summary>
    public (bool, List<string>) ScanSource([NotNull] string directoryPath)
    {
        try
        {
            // Recursion goes through the whole tree. By default EnumerationOptions skips hidden
            // and system entries and folders that cannot be opened.
            var options = new EnumerationOptions
            {
                RecurseSubdirectories = true
            };

            // Get files from the supplied filepath while also ensure that the file extension
            // is for supported file formats and that no part of the path is in the exclusion list.
            var filesFiltered = Directory.EnumerateFiles(directoryPath, "*.*", options).Where(x =>
                    Regex.IsMatch(x, Models.Enumerations.StaticStrings.AcceptedExtensionStringRegex,
                        RegexOptions.IgnoreCase, TimeSpan.FromSeconds(30)))
                .Where(x => IsFilePathValid(x, directoryPath))
                .ToList();

            _logger.Information("Source {DirectoryPath} contains {FileCount} files with matching extensions",
                directoryPath, filesFiltered.Count);
            return (true, filesFiltered);
        }
        catch (DirectoryNotFoundException ex)
        {
            _logger.Warning(ex, "Directory {DirectoryPath} could not be found", directoryPath);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred while scanning {DirectoryPath}", directoryPath);
        }

        // Using an empty list will prevent calling applications from needing
        // to constantly validate that the response is not null.
        return (false, []);
    }

    private void LoadInvalidFilePaths()
    {
        // LoadSettings can return null here, and the next branch handles that case.
        _options = _settingManager.LoadSettings<FilepathOptions>(FilepathOptions.SettingName);

        // In cases where the setting option could not be found, ensure the default values still exist.
        if (_options is null)
        {
            // The defaults exclude any segment containing "RECYCLE" or starting with an
            // underscore.
            _options = new FilepathOptions
            {
                InvalidFolders = ["RECYCLE", "(^_).*"]
            };

            var settingModel = new Models.SettingPersistence.DomainSettingModel(FilepathOptions.SettingName);
            settingModel.SetValue(_options);
            // The save is started but not awaited. The defaults take effect at once, whether or
            // not the save succeeds.
            _settingManager.SaveSettingsAsync(settingModel);
        }
    }
}

public class FilepathOptions
{
    public static string SettingName => "InvalidFolders";
    public List<string> InvalidFolders { get; init; } = [];
}
