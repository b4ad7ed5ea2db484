using System.Runtime.InteropServices;
using NorveRix.Models.ExtensionMethods;
using SharpHash.Base;
using SharpHash.Interfaces;

namespace NorveRix.Management.Assistants.Hashing;

/// <summary>
/// Accumulates input across calls and hashes it in fixed chunks of Ed2KChunkSize bytes. Finish with
/// TransformFinal before reading the result with GetBytes or GetString.
/// </summary>
internal class Ed2K
{
    /// <summary>
    /// This is 9728000 bytes (9500 KiB). The hash value depends on it, so changing it changes every
    /// result.
    /// </summary>
    private const int Ed2KChunkSize = 9728000;

    // ReSharper disable once InconsistentNaming
    private readonly IHash _md4;
    private readonly List<byte> _md4HashBlocks;
    /// <summary>
    /// Counts the chunks hashed so far. GetBytes depends on whether it is zero, one or more.
    /// </summary>
    private int _chunks;
    private List<byte> _overflow;

    public Ed2K()
    {
        _md4 = HashFactory.Crypto.CreateMD4();
        _md4HashBlocks = new List<byte>();
        _overflow = [];
    }

    /// <summary>
    /// Runs through all stored bytes and finalizes calculations
    /// </summary>
    /// <returns>Enumerable collection bytes</returns>
    public IEnumerable<byte> GetBytes()
    {
        // Determine the correct representation based on the number of chunks
        return _chunks switch
        {
            // No chunks processed; compute MD4 from overflow (leftover data)
            0 => _md4.ComputeBytes(_overflow.ToArray()).GetBytes(),

            // Only one chunk processed; return the pre-computed MD4 hash blocks
            1 => _md4HashBlocks.ToArray(),

            // Multiple chunks processed; compute MD4 from concatenated MD4 hash blocks
            _ => _md4.ComputeBytes(_md4HashBlocks.ToArray()).GetBytes()
        };
    }

    public string GetString()
    {
        return GetBytes().ToHex();
    }

    /// <summary>
    /// Transforms the input byte array, processing it in fixed-size chunks.
    /// Handles overflow data by appending it to the input and processes the resulting data.
    /// </summary>
    /// <param name="bytes">The byte array to be processed.</param>
    public void TransformBytes(byte[] bytes)
    {
        // Leftover bytes from the previous call go in front of the new input, so chunk borders
        // hold across calls. For example, 5000000 leftover bytes plus 9728000 new bytes give one
        // full chunk and 5000000 bytes of new overflow.
        var allBytes = new List<byte>(_overflow.Count + bytes.Length);
        allBytes.AddRange(_overflow);
        allBytes.AddRange(bytes);
        _overflow = [];

        // Process the input bytes in chunks of size Ed2KChunkSize
        foreach (var chunkSizedBytes in allBytes.Chunk(Ed2KChunkSize))
        {
            // A full chunk is hashed at once. Only the last piece from Chunk can be shorter, so it
            // becomes the overflow.
            if (chunkSizedBytes.Length == Ed2KChunkSize)
                CalculateByteHash(chunkSizedBytes);
            else
                // If the last chunk is smaller than the chunk size,
                // store it in the overflow to be processed in the next call
                _overflow = [..chunkSizedBytes];
        }
    }

    /// <summary>
    /// Finalizes the transformation and computes any remaining hashes
    /// from the overflow data, if applicable.
    /// </summary>
    public void TransformFinal()
    {
        // If there is leftover data in the overflow, process it in a final chunk
        if (_overflow.Count is 0)
            return;

        // Processes the overflow in chunks of 9.28MB for distributed files
        foreach (var chunk in _overflow.Chunk(Ed2KChunkSize)) CalculateByteHash(chunk);
    }

    /// <summary>
    /// Appends the 16-byte MD4 digest of one chunk. Three chunks leave 48 bytes in _md4HashBlocks,
    /// and GetBytes then hashes those again.
    /// </summary>
    private void CalculateByteHash(byte[] bytes)
    {
        _chunks++;
        var ed2KHash = _md4.ComputeBytes(bytes);
        var bytesChunk = ed2KHash.GetBytes();
        _md4HashBlocks.AddRange(bytesChunk);
    }
}
