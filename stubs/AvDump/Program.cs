// Stand-in for AVDump2CL.exe: takes the arguments the AVDump import step passes (--Exp="export file" --Auth="user:key" "file" ...)
// and writes one ed2k link per file to the export file. It sends nothing anywhere.
using SharpHash.Base;

namespace AvDump;

public static class Program
{
    private const int Ed2KChunkSize = 9728000;

    public static int Main(string[] args)
    {
        var exportFile = args.FirstOrDefault(x => x.StartsWith("--Exp=", StringComparison.OrdinalIgnoreCase))?[6..].Trim('"');
        var files = args.Where(x => !x.StartsWith("--", StringComparison.Ordinal)).ToList();
        if (string.IsNullOrEmpty(exportFile) || files.Count == 0)
        {
            Console.Error.WriteLine("Usage: AVDump2CL --Exp=<export file> [--Auth=<user:key>] <file> [<file> ...]");
            return 1;
        }

        var missing = files.Where(x => !File.Exists(x)).ToList();
        if (missing.Count > 0)
        {
            Console.Error.WriteLine($"File not found: {string.Join(", ", missing)}");
            return 2;
        }

        var links = files.Select(x => $"ed2k://|file|{Path.GetFileName(x)}|{new FileInfo(x).Length}|{Ed2K(x)}|/");
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(exportFile))!);
        File.WriteAllLines(exportFile, links);
        Console.WriteLine($"Dumped {files.Count} file(s) to {exportFile}");
        return 0;
    }

    /// <summary>
    ///     The MD4 of each 9 728 000-byte chunk; one chunk's hash is the result, more chunks' hashes are hashed again.
    /// </summary>
    private static string Ed2K(string path)
    {
        var md4 = HashFactory.Crypto.CreateMD4();
        using var stream = File.OpenRead(path);
        var chunk = new byte[Ed2KChunkSize];
        var chunkHashes = new List<byte>();
        var chunks = 0;
        int read;
        do
        {
            read = stream.ReadAtLeast(chunk, Ed2KChunkSize, throwOnEndOfStream: false);
            if (read > 0 || chunks == 0)
            {
                chunkHashes.AddRange(md4.ComputeBytes(chunk[..read]).GetBytes());
                chunks++;
            }
        } while (read == Ed2KChunkSize);

        var hash = chunks == 1 ? chunkHashes.ToArray() : md4.ComputeBytes(chunkHashes.ToArray()).GetBytes();
        return Convert.ToHexString(hash).ToLowerInvariant();
    }
}
