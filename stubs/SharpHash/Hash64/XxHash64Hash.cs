// Stand-in for SharpHash's xxHash64 (SharpHash is not served here); System.IO.Hashing does the work.
using System.Buffers.Binary;
using System.IO.Hashing;
using SharpHash.Base;
using SharpHash.Interfaces;

namespace SharpHash.Hash64;

/// <summary>
///     Seed 0. The result bytes are the hash value big-endian.
/// </summary>
internal sealed class XxHash64Hash : Hash
{
    private readonly XxHash64 _xxHash = new();

    public override void Initialize() => _xxHash.Reset();

    public override void TransformBytes(byte[] data, int index, int length) => _xxHash.Append(data.AsSpan(index, length));

    public override IHashResult TransformFinal()
    {
        var result = new byte[8];
        BinaryPrimitives.WriteUInt64BigEndian(result, _xxHash.GetCurrentHashAsUInt64());
        _xxHash.Reset();
        return new HashResult(result);
    }
}
