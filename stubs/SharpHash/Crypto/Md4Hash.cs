// Stand-in for SharpHash's MD4 (SharpHash is not served here); MD4 as RFC 1320 gives it, since .NET has none.
using System.Buffers.Binary;
using System.Numerics;
using SharpHash.Base;
using SharpHash.Interfaces;

namespace SharpHash.Crypto;

internal sealed class Md4Hash : Hash
{
    private const int BlockSize = 64;

    private static readonly int[] RoundOneStarts = [0, 4, 8, 12];
    private static readonly int[] RoundThreeStarts = [0, 2, 1, 3];

    private readonly byte[] _buffer = new byte[BlockSize];
    private readonly uint[] _state = new uint[4];
    private readonly uint[] _x = new uint[16];
    private int _bufferLength;
    private ulong _totalLength;

    public Md4Hash()
    {
        Initialize();
    }

    public override void Initialize()
    {
        _state[0] = 0x67452301;
        _state[1] = 0xefcdab89;
        _state[2] = 0x98badcfe;
        _state[3] = 0x10325476;
        _bufferLength = 0;
        _totalLength = 0;
    }

    public override void TransformBytes(byte[] data, int index, int length)
    {
        var input = data.AsSpan(index, length);
        _totalLength += (ulong)length;

        if (_bufferLength > 0)
        {
            var take = Math.Min(BlockSize - _bufferLength, input.Length);
            input[..take].CopyTo(_buffer.AsSpan(_bufferLength));
            _bufferLength += take;
            input = input[take..];

            if (_bufferLength < BlockSize)
                return;

            ProcessBlock(_buffer);
            _bufferLength = 0;
        }

        while (input.Length >= BlockSize)
        {
            ProcessBlock(input[..BlockSize]);
            input = input[BlockSize..];
        }

        input.CopyTo(_buffer);
        _bufferLength = input.Length;
    }

    public override IHashResult TransformFinal()
    {
        // Padding: a single 0x80 byte, zeros up to 56 bytes into a block, then the message length
        // in bits as a little-endian 64-bit number.
        var bitLength = _totalLength * 8;
        var paddingLength = _bufferLength < 56 ? 56 - _bufferLength : 120 - _bufferLength;
        var padding = new byte[paddingLength + 8];
        padding[0] = 0x80;
        BinaryPrimitives.WriteUInt64LittleEndian(padding.AsSpan(paddingLength), bitLength);
        TransformBytes(padding, 0, padding.Length);

        var digest = new byte[16];
        for (var i = 0; i < 4; i++)
            BinaryPrimitives.WriteUInt32LittleEndian(digest.AsSpan(i * 4), _state[i]);

        Initialize();
        return new HashResult(digest);
    }

    private static uint F(uint x, uint y, uint z) => (x & y) | (~x & z);

    private static uint G(uint x, uint y, uint z) => (x & y) | (x & z) | (y & z);

    private static uint H(uint x, uint y, uint z) => x ^ y ^ z;

    private void ProcessBlock(ReadOnlySpan<byte> block)
    {
        for (var i = 0; i < 16; i++)
            _x[i] = BinaryPrimitives.ReadUInt32LittleEndian(block[(i * 4)..]);

        uint a = _state[0], b = _state[1], c = _state[2], d = _state[3];

        // Round 1
        foreach (var i in RoundOneStarts)
        {
            a = BitOperations.RotateLeft(a + F(b, c, d) + _x[i], 3);
            d = BitOperations.RotateLeft(d + F(a, b, c) + _x[i + 1], 7);
            c = BitOperations.RotateLeft(c + F(d, a, b) + _x[i + 2], 11);
            b = BitOperations.RotateLeft(b + F(c, d, a) + _x[i + 3], 19);
        }

        // Round 2
        for (var i = 0; i < 4; i++)
        {
            a = BitOperations.RotateLeft(a + G(b, c, d) + _x[i] + 0x5a827999, 3);
            d = BitOperations.RotateLeft(d + G(a, b, c) + _x[i + 4] + 0x5a827999, 5);
            c = BitOperations.RotateLeft(c + G(d, a, b) + _x[i + 8] + 0x5a827999, 9);
            b = BitOperations.RotateLeft(b + G(c, d, a) + _x[i + 12] + 0x5a827999, 13);
        }

        // Round 3
        foreach (var i in RoundThreeStarts)
        {
            a = BitOperations.RotateLeft(a + H(b, c, d) + _x[i] + 0x6ed9eba1, 3);
            d = BitOperations.RotateLeft(d + H(a, b, c) + _x[i + 8] + 0x6ed9eba1, 9);
            c = BitOperations.RotateLeft(c + H(d, a, b) + _x[i + 4] + 0x6ed9eba1, 11);
            b = BitOperations.RotateLeft(b + H(c, d, a) + _x[i + 12] + 0x6ed9eba1, 15);
        }

        _state[0] += a;
        _state[1] += b;
        _state[2] += c;
        _state[3] += d;
    }
}
