/*
 * Computes CRC32, ED2K and XXHash64 digests of a file in one read pass and reports progress as an
 * integer percentage. CalculateHashAsync opens the file and delegates to
 * HandleHashCalculationAsync, which feeds each buffer to all three hashers concurrently, then
 * finalizes them. Any exception is logged and returned as false with empty strings.
 * CalculateXxHashAsync computes only XXHash64 and lets exceptions propagate.
 */
using System.Runtime.CompilerServices;
using NorveRix.Management.Interfaces.Assistants;
using SharpHash.Base;
using SharpHash.Checksum;
using VaraniumSharp.Attributes;

namespace NorveRix.Management.Assistants.Hashing;

[AutomaticContainerRegistration(typeof(IHashAssistant))]
public sealed class HashAssistant : IHashAssistant
{
    /// <summary>
    /// Equals Ed2K's chunk size of 9,728,000 bytes, so a full read gives Ed2K exactly one chunk.
    /// Shorter reads are held in Ed2K's overflow.
    /// </summary>
    private const int BufferSize = 9728000;

    private readonly Serilog.ILogger _logger;

    public HashAssistant(Serilog.ILogger logger)
    {
        _logger = logger;
    }

    public async Task<(bool, string crc32, string ed2k, string xxhash)> CalculateHashAsync(
        string filePath, Action<int> progressUpdateFunc)
    {
        try
        {
            await using var fileToHash = File.OpenRead(filePath);
            return await HandleHashCalculationAsync(fileToHash, progressUpdateFunc).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error occurred while calculating hash for {FilePath}", filePath);
            return (false, string.Empty, string.Empty, string.Empty);
        }
    }

    public async Task<string> CalculateXxHashAsync(string filePath)
    {
        var hasher = HashFactory.Hash64.CreateXXHash64();
        await using var fileToHash = File.OpenRead(filePath);
        return hasher.ComputeStream(fileToHash).ToString();
    }

    private static async Task<(bool, string crc32, string ed2k, string xxhash)> HandleHashCalculationAsync(
        Stream fileToHash, Action<int> progressUpdateFunc)
    {
        // Initialize variables
        var ed2KHasher = new Ed2K();
        var crcHasher = HashFactory.Checksum.CreateCRC(CRCStandard.CRC32);
        var xxHasher = HashFactory.Hash64.CreateXXHash64();
        crcHasher.Initialize();
        xxHasher.Initialize();

        // Get file size and buffer for file reading
        var size = fileToHash.Length;
        long totalRead = 0;
        var buffer = new byte[BufferSize]; // 9.28MB buffer

        // Read and hash the file in chunks until complete
        int bytesRead;
        do
        {
            // Read the file in chunks asynchronously without blocking the calling thread
            bytesRead = await fileToHash.ReadAsync(buffer.AsMemory(0, BufferSize)).ConfigureAwait(false);
            if (bytesRead is 0) break;

            // Each task gets its own copy of the count. All three only read the shared buffer, and
            // the WhenAll await finishes them before the next ReadAsync overwrites it.
            var crcBytesRead = bytesRead;
            var ed2KBytesRead = bytesRead;
            var xxBytesRead = bytesRead;

            // Run each hash transformation in parallel
            var ed2KHashTask = Task.Run(() => { ed2KHasher.TransformBytes(buffer[..ed2KBytesRead]); });
            var crcHashTask = Task.Run(() => { crcHasher.TransformBytes(buffer, 0, crcBytesRead); });
            var xxHashTask = Task.Run(() => { xxHasher.TransformBytes(buffer, 0, xxBytesRead); });

            await Task.WhenAll(ed2KHashTask, crcHashTask, xxHashTask).ConfigureAwait(false);

            totalRead += bytesRead;
            // For example, 19,456,000 of 38,912,000 bytes read gives 50.
            var percentComplete = (int)((double)totalRead / size * 100);
            progressUpdateFunc?.Invoke(percentComplete);
        } while (bytesRead > 0);

        // Finalize during the hashing and transform
        ed2KHasher.TransformFinal();

        // The ED2K hash is the single MD4 of the data for a file of one chunk or less. Otherwise
        // it is the MD4 of the concatenated chunk hashes.
        var ed2KHashValue = ed2KHasher.GetString();
        var crcHashValue = crcHasher.TransformFinal().ToString();
        var xxHashValue = xxHasher.TransformFinal().ToString();

        // Only an empty CRC string marks failure here.
        return string.IsNullOrEmpty(crcHashValue)
            ? (false, string.Empty, string.Empty, string.Empty)
            : (true, crcHashValue, ed2KHashValue, xxHashValue);
    }
}
