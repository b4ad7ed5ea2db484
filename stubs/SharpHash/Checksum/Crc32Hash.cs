// Stand-in for SharpHash's CRC-32 (SharpHash is not served here); System.IO.Hashing does the work.
using System.Buffers.Binary;
using System.IO.Hashing;
using SharpHash.Base;
using SharpHash.Interfaces;

namespace SharpHash.Checksum;

/// <summary>
///     The result bytes are the CRC value big-endian, so ToString reads as the usual 8-digit CRC.
/// </summary>
internal sealed class Crc32Hash : Hash
{
    private readonly Crc32 _crc = new();

    public override void Initialize() => _crc.Reset();

    public override void TransformBytes(byte[] data, int index, int length) => _crc.Append(data.AsSpan(index, length));

    public override IHashResult TransformFinal()
    {
        var result = new byte[4];
        BinaryPrimitives.WriteUInt32BigEndian(result, _crc.GetCurrentHashAsUInt32());
        _crc.Reset();
        return new HashResult(result);
    }
}
