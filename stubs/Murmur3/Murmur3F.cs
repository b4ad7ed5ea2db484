// Stand-in for Murmur3's Murmur3F (MurmurHash3 x64, 128-bit), which no registry serves.
using System.Buffers.Binary;
using System.Numerics;

namespace Murmur3;

/// <summary>
///     MurmurHash3 x64 128-bit. The 16 result bytes are h1 then h2, each little-endian, as the
///     reference implementation lays them out.
/// </summary>
public sealed class Murmur3F
{
    private const ulong C1 = 0x87c37b91114253d5UL;
    private const ulong C2 = 0x4cf5ad432745937fUL;

    private readonly uint _seed;

    public Murmur3F(ref int seed)
    {
        _seed = (uint)seed;
    }

    public byte[] ComputeHash(byte[] data)
    {
        ulong h1 = _seed;
        ulong h2 = _seed;
        var length = data.Length;
        var blocks = length / 16;

        for (var i = 0; i < blocks; i++)
        {
            var k1 = BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(i * 16));
            var k2 = BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(i * 16 + 8));

            k1 *= C1;
            k1 = BitOperations.RotateLeft(k1, 31);
            k1 *= C2;
            h1 ^= k1;

            h1 = BitOperations.RotateLeft(h1, 27);
            h1 += h2;
            h1 = h1 * 5 + 0x52dce729;

            k2 *= C2;
            k2 = BitOperations.RotateLeft(k2, 33);
            k2 *= C1;
            h2 ^= k2;

            h2 = BitOperations.RotateLeft(h2, 31);
            h2 += h1;
            h2 = h2 * 5 + 0x38495ab5;
        }

        // The tail holds the last 0 to 15 bytes; bytes 8 to 14 feed k2 and bytes 0 to 7 feed k1.
        var tail = data.AsSpan(blocks * 16);
        ulong tk1 = 0;
        ulong tk2 = 0;

        for (var i = tail.Length - 1; i >= 8; i--)
            tk2 ^= (ulong)tail[i] << ((i - 8) * 8);

        if (tail.Length > 8)
        {
            tk2 *= C2;
            tk2 = BitOperations.RotateLeft(tk2, 33);
            tk2 *= C1;
            h2 ^= tk2;
        }

        for (var i = Math.Min(tail.Length, 8) - 1; i >= 0; i--)
            tk1 ^= (ulong)tail[i] << (i * 8);

        if (tail.Length > 0)
        {
            tk1 *= C1;
            tk1 = BitOperations.RotateLeft(tk1, 31);
            tk1 *= C2;
            h1 ^= tk1;
        }

        h1 ^= (ulong)length;
        h2 ^= (ulong)length;

        h1 += h2;
        h2 += h1;

        h1 = FMix(h1);
        h2 = FMix(h2);

        h1 += h2;
        h2 += h1;

        var result = new byte[16];
        BinaryPrimitives.WriteUInt64LittleEndian(result, h1);
        BinaryPrimitives.WriteUInt64LittleEndian(result.AsSpan(8), h2);
        return result;
    }

    private static ulong FMix(ulong k)
    {
        k ^= k >> 33;
        k *= 0xff51afd7ed558ccdUL;
        k ^= k >> 33;
        k *= 0xc4ceb9fe1a85ec53UL;
        k ^= k >> 33;
        return k;
    }
}
