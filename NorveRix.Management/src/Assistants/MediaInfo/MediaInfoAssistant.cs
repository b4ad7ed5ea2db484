/*
 * Reads the first bytes of a media file into memory and wraps them in a MediaInfoWrapper to build
 * a MediaItem. ScanFileAsync calls ReadFileDataAsync, which opens the file, copies at most
 * DumpSize bytes into a MemoryStream and closes the file before the wrapper sees the copy. Files
 * too short to fill that buffer yield null, unless their path matches the subtitle regex.
 */
using NorveRix.Models.Helpers;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.MediaInfo;
using MediaInfo;
using Serilog;
using VaraniumSharp.Attributes;
using VaraniumSharp.Enumerations;

namespace NorveRix.Management.Assistants.MediaInfo;

[AutomaticContainerRegistration(typeof(IMediaInfoAssistant), ServiceReuse.Singleton)]
public sealed class MediaInfoAssistant : IMediaInfoAssistant
{
    /// <summary>
    /// 256 KiB, that is 262,144 bytes, read from the start of each file.
    /// </summary>
    private const int DumpSize = (1024 * 256);
    private readonly ILogger _logger;

    public MediaInfoAssistant(ILogger logger)
    {
        _logger = logger.ForContext<MediaInfoAssistant>();
    }

    public async Task<MediaItem?> ScanFileAsync(string filePath)
    {
        var stream = await ReadFileDataAsync(filePath).ConfigureAwait(false);

        if (stream is null)
            return null;

        var dumpMediaInfoWrapper = new MediaInfoWrapper(stream, null);

        return new MediaItem(dumpMediaInfoWrapper);
    }

    private async Task<Stream?> ReadFileDataAsync(string filePath)
    {
        var isSubtitle = RegexHelper.SubtitleRegex().IsMatch(filePath);
        
        await using var fStream = File.OpenRead(filePath);
        
        // The cast only runs when the length is below DumpSize, so the value fits an int. A
        // 100,000-byte subtitle is read whole, while a 100,000-byte video returns null below.
        var dumpBytesNumber = DumpSize < fStream.Length ? DumpSize : (int)fStream.Length;
        
        if (dumpBytesNumber < DumpSize && !isSubtitle)
        {
            _logger.Warning("Cannot dump MediaInfo for {FilePath} as it is smaller than the DumpSize", filePath);
            
            return null;
        }
            
        var fileData = new byte[dumpBytesNumber];
            
        await fStream.ReadExactlyAsync(fileData, 0, dumpBytesNumber).ConfigureAwait(false);

        return new MemoryStream(fileData);
    }
}
