// Stand-in for SharpHash's hash result (SharpHash is not served here).
using SharpHash.Interfaces;

namespace SharpHash.Base;

internal sealed class HashResult(byte[] bytes) : IHashResult
{
    public byte[] GetBytes() => (byte[])bytes.Clone();

    public override string ToString() => Convert.ToHexString(bytes);
}
