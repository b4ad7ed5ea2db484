/*
 * Runs the external AVDump tool on an imported file and stores its output on the payload.
 * Credentials come from the AniDB options, and a dump file name is derived from the source path.
 * An existing dump file is reused; otherwise the tool is started and awaited. The dump text is
 * then read into the payload, which flags the payload as blocked so the UDP step waits until the
 * file exists on AniDB. Missing configuration, a failed start or a read error ends with Skip.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Management.Interfaces.Managers;
using NorveRix.Management.Interfaces.Wrappers;
using NorveRix.Models.Enumerations;
using NorveRix.Models.FileProcessing;
using NorveRix.Models.Interfaces;
using NorveRix.Settings.DataPaths;
using Serilog;
using VaraniumSharp.Interfaces.Wrappers;

#nullable enable
namespace NorveRix.Management.Managers.ImportFlow.Processors;

public class AvDumpProcessor : ITicketProcessor
{
    private readonly IAnidbUdpAssistant _anidbUdpAssistant;
    private readonly DataPathHelper _dataPathHelper;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IEncryptionAssistant _encryptionAssistant;
    private readonly IFileWrapper _fileWrapper;
    private readonly ILogger _logger;
    private readonly IProcessWrapper _processWrapper;

    public AvDumpProcessor(ILogger logger, IAnidbUdpAssistant anidbUdpAssistant,
        IEncryptionAssistant encryptionAssistant,
        DataPathHelper dataPathHelper, IDirectoryWrapper directoryWrapper, IFileWrapper fileWrapper,
        IProcessWrapper processWrapper)
    {
        _logger = logger.ForContext<AvDumpProcessor>();
        _anidbUdpAssistant = anidbUdpAssistant;
        _encryptionAssistant = encryptionAssistant;
        _dataPathHelper = dataPathHelper;
        _directoryWrapper = directoryWrapper;
        _fileWrapper = fileWrapper;
        _processWrapper = processWrapper;
    }

    public FileProcessingStep ProcessorStep => FileProcessingStep.AvDump;

    public async Task<ProcessingStepStatus> ProcessStepAsync(ProcessingTicket ticket)
    {
        var payload = ticket.Payload;
        if (payload is not IFileAddPayload typedPayload)
        {
            throw new InvalidOperationException("Payload is not compatible with AVDump step");
        }

        var (isSet, username, password) = GetCredentials();

        // ReSharper disable once InvertIf
        if (!isSet)
        {
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "Not configured to generate AVDump data");
            return ProcessingStepStatus.Skip;
        }

        // The dump file is named after the source file without its extension plus a hash of its
        // full path, so two files with the same base name do not share one dump file.
        var fileName = Path.GetFileNameWithoutExtension(typedPayload.SourceFilePath) + "_" +
                       GetPathHash(typedPayload.SourceFilePath);

        var dumpsFolder = _dataPathHelper.AvDumpStoragePath;
        _directoryWrapper.CreateDirectory(dumpsFolder);
        var dumpFile = Path.Combine(dumpsFolder, fileName + StaticStrings.TextExtension);
        bool dumpSuccess;

        // An existing dump file is reused, so the tool runs only once for each source file path.
        if (_fileWrapper.FileExists(dumpFile))
        {
            dumpSuccess = await ReadAvDumpValueAsync(dumpFile, ticket, typedPayload).ConfigureAwait(false);
        }
        else
        {
            ticket.Log.AddEntry(OperationState.Information, ProcessorStep, "Waiting for AVDump to dump the file.");
            // The tool receives the credentials as a single user:password pair.
            if (!await RunAvDumpAsync(typedPayload.SourceFilePath, dumpFile, username + ":" + password).ConfigureAwait(false))
            {
                ticket.Log.AddEntry(OperationState.Error, ProcessorStep, "An error occured while running AVDump - File was not dumped");
                return ProcessingStepStatus.Skip;
            }

            dumpSuccess = await ReadAvDumpValueAsync(dumpFile, ticket, typedPayload).ConfigureAwait(false);
        }

        if (dumpSuccess)
        {
            ticket.Log.AddEntry(OperationState.Ok, ProcessorStep, "AVDump successfully generated");
            return ProcessingStepStatus.Success;
        }

        return ProcessingStepStatus.Skip;
    }

    /// <summary>
    /// Returns IsSet false with empty strings when the options are missing or generation is off.
    /// Otherwise it returns the stored username and the password decrypted by the encryption
    /// assistant.
    /// </summary>
    private (bool IsSet, string Username, string Password) GetCredentials()
    {
        var securityOptions = _anidbUdpAssistant.GetAnidbOptions();
        if (securityOptions == null || !securityOptions.GenerateAvDump)
        {
            return (false, string.Empty, string.Empty);
        }

        var username = securityOptions.AvDumpUsername;
        var password = _encryptionAssistant.DecryptUserData(securityOptions.AvDumpPassword, nameof(GetCredentials));
        return (securityOptions.GenerateAvDump, username, password);
    }

    private async Task<bool> ReadAvDumpValueAsync(string dumpFile, ProcessingTicket ticket, IFileAddPayload payload)
    {
        try
        {
            payload.AvDumpValue = await _fileWrapper.ReadAllTextAsync(dumpFile).ConfigureAwait(false);
            // Any text read counts as success here, including empty text.
            payload.BlockForAvDump = true;
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occured while reading the AVDump data from {FilePath}", dumpFile);
            ticket.Log.AddEntry(OperationState.Error, ProcessorStep,
                "An error occured while reading the AVDump data. " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Returns true once the process has exited, whatever its exit code, and false only when no
    /// process was started. A run that wrote no dump file shows up later as a read error in
    /// ReadAvDumpValueAsync.
    /// </summary>
    private async Task<bool> RunAvDumpAsync(string fileToDump, string dumpPath, string authPair)
    {
        // The path is passed as the program to start, which keeps a path with spaces whole.
        var avDumpPath = _dataPathHelper.AvDumpPath;
        var arguments = $"--Exp=\"{dumpPath}\" --Auth={QuoteArgument(authPair)} \"{fileToDump}\"";
        var avDumpProcess = _processWrapper.Start(avDumpPath, arguments, false);
        if (avDumpProcess == null)
        {
            return false;
        }

        await avDumpProcess.WaitForExitAsync().ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// Quotes one argument by the Windows command-line rules. Each run of backslashes before a
    /// quote is doubled and the quote is escaped, and a trailing run of backslashes is doubled so
    /// it cannot escape the closing quote. For example, user:pa"ss becomes "user:pa\"ss", user:pw\
    /// becomes "user:pw\\", and null becomes "".
    /// </summary>
    private static string QuoteArgument(string value)
    {
        var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
        escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
        return "\"" + escaped + "\"";
    }

    /// <summary>
    /// Gives the hex of the first 8 bytes of the SHA-256 hash of the UTF-8 path, which is 16
    /// upper-case hex characters. The same path always yields the same name, so a rerun finds its
    /// earlier dump.
    /// </summary>
    private static string GetPathHash(string path) =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(path)), 0, 8);
}
