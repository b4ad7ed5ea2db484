// Stand-in for MediaInfo's MediaInfoWrapper: the native MediaInfo library cannot be had here, so this reads only the container or subtitle format from the first bytes of the stream; duration and track details stay at their defaults.
using System.Text;
using Microsoft.Extensions.Logging;

namespace MediaInfo;

public class MediaInfoWrapper
{
    private const int HeaderSize = 4096;

    public MediaInfoWrapper(Stream stream, ILogger? logger)
    {
        Size = stream.CanSeek ? stream.Length : 0;

        var header = new byte[HeaderSize];
        var read = stream.ReadAtLeast(header, HeaderSize, false);
        Format = DetectFormat(header.AsSpan(0, read));
        Success = Format.Length > 0;

        if (!Success)
            logger?.LogDebug("The stream's format was not recognised");
    }

    /// <summary>
    ///     Always 0 (unknown): finding the duration would need a parser per container.
    /// </summary>
    public int Duration { get; }

    /// <summary>
    ///     The container or subtitle format, for example Matroska, MPEG-4 or SubRip; empty when not
    ///     recognised.
    /// </summary>
    public string Format { get; }

    /// <summary>
    ///     The length of the stream that was given, which is the whole file only when the whole file
    ///     was passed in.
    /// </summary>
    public long Size { get; }

    /// <summary>
    ///     True when the format was recognised.
    /// </summary>
    public bool Success { get; }

    private static string DetectFormat(ReadOnlySpan<byte> header)
    {
        if (header.StartsWith((byte[])[0x1A, 0x45, 0xDF, 0xA3]))
            return header.IndexOf("webm"u8) >= 0 ? "WebM" : "Matroska";

        if (header.Length >= 12 && header[4..8].SequenceEqual("ftyp"u8))
            return header[8..12].SequenceEqual("qt  "u8) ? "QuickTime" : "MPEG-4";

        if (header.Length >= 12 && header.StartsWith("RIFF"u8) && header[8..12].SequenceEqual("AVI "u8))
            return "AVI";

        if (header.StartsWith("OggS"u8))
            return "Ogg";

        if (header.StartsWith("FLV"u8))
            return "Flash Video";

        if (header.StartsWith((byte[])[0x30, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11]))
            return "Windows Media";

        if (header.Length > 376 && header[0] == 0x47 && header[188] == 0x47 && header[376] == 0x47)
            return "MPEG-TS";

        if (header.StartsWith((byte[])[0x00, 0x00, 0x01, 0xBA]))
            return "MPEG-PS";

        return DetectSubtitleFormat(Encoding.UTF8.GetString(header).TrimStart('\uFEFF'));
    }

    private static string DetectSubtitleFormat(string text)
    {
        var trimmed = text.TrimStart();

        if (trimmed.StartsWith("[Script Info]", StringComparison.OrdinalIgnoreCase))
            return trimmed.Contains("ScriptType: v4.00+", StringComparison.OrdinalIgnoreCase) ? "ASS" : "SSA";

        if (trimmed.StartsWith("WEBVTT", StringComparison.Ordinal))
            return "WebVTT";

        // SubRip: a cue number on the first line, then a "start --> end" time line.
        var lines = trimmed.Split('\n', 3);
        if (lines.Length >= 2 && int.TryParse(lines[0].Trim(), out _) && lines[1].Contains("-->", StringComparison.Ordinal))
            return "SubRip";

        return string.Empty;
    }
}
